/*
 * Lets the player gift the mall's current new product to a friend. On open, the friend list fills
 * a reusable pool of row items, and a request is sent for their VIP names; when the reply event
 * fires, every row's name is refreshed. Clicking a row stores that friend as the recipient.
 * UpdateView reads the product shown from MallModel.newProductID and fills in its icon, price and
 * the player's gold leaf balance. The gift button sends the recipient's id and a composed message
 * through MallModel.GiveClothes, and closing clears the recipient.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class MallGiftView : BaseView<MallGiftView> {

    #region overwrite BaseForm functions

    public override string prefabName {
        get {
            return "MallGiftView";
        }
    }

    public override ViewLayer layerType {
        get {
            return ViewLayer.UI2;
        }
    }

    public override ViewType viewType {
        get {
            return ViewType.NormalView;
        }
    }

    public override bool isFullUI {
        get {
            return false;
        }
    }

    public override bool isNeedShowBg {
        get {
            return false;
        }
    }

    /// <summary>
    /// Looks up every widget and wires both buttons. The hidden MallGiftItem object is a template
    /// that is never shown itself, and its local position is the origin for the first row. The VIP
    /// name listener added here is removed again in Destory.
    /// </summary>
    protected override void Init()
    {
        goEmpty = FindTransform("GoEmpty").gameObject;
        goEmpty.SetActive(false);

        itemClone = FindTransform("MallGiftItem").gameObject;
        itemClone.SetActive(false);
        itemClonePosX = itemClone.transform.localPosition.x;
        itemClonePosY = itemClone.transform.localPosition.y;

        input = FindComponent<UIInput>("Input");
        scrollView = FindComponent<UIScrollView>("MallGiftList");
        texIcon = FindComponent<UITexture>("SkinIcon");
        lblEmpty = FindComponent<UILabel>("LblEmpty");
        lblGiftTip = FindComponent<UILabel>("LblGiftTip");
        lblPrice = FindComponent<UILabel>("LblPrice");
        lblCount = FindComponent<UILabel>("LblGLCount");
        btnGift = FindComponent<Button>("BtnGift");
        btnClose = FindComponent<Button>("BtnClose");

        btnGift.onClick = ClickBtnGift;
        btnClose.onClick = ClickBtnClose;

        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // The friend list is built before UpdateView, so the rows and their VIP name request go
        // out on every open, even when UpdateView exits early on a missing product id.
        UpdateList(Singleton<FriendModel>.Instance.GetEach());
        this.UpdateView();
    }

    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();

        // Dropping the selection means a later open shows no recipient until a row is clicked
        // again, so the gift button warns instead of reusing an old friend.
        currentFriendData = null;
        // Turns the mall's model camera back on as this overlay closes.
        Singleton<MallView>.Instance.SetModelCamera(true);
    }

    public override void Destory()
    {
        base.Destory();

        // Empties the row pool so that nothing refers to the old row objects after the view is
        // destroyed.
        giveList.Clear();
        friendItemList.Clear();

        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    #endregion End

    #region function

    /// <summary>
    /// Copy of MallModel.newProductID taken in UpdateView; a value of 0 means no product.
    /// </summary>
    uint newProductID = 0;
    FriendData currentFriendData;
    List<FriendData> giveList = new List<FriendData>();
    /// <summary>
    /// Pool of row items that grows to the largest friend count seen and never shrinks; extra rows
    /// are only hidden.
    /// </summary>
    List<MallGiftItem> friendItemList = new List<MallGiftItem>();

    /// <summary>
    /// Vertical spacing between rows: row i sits at itemClonePosY - 60 * i, so the third row (i =
    /// 2) is 120 units below the template.
    /// </summary>
    public static float itemHeight = 60;
    float itemClonePosX;
    float itemClonePosY;

    /// <summary>
    /// Reuses pooled rows in order and creates new ones only past the pool's end. For example, 5
    /// friends with 3 pooled rows creates 2 rows, while 2 friends with 5 pooled rows hides the last
    /// 3.
    /// </summary>
    void UpdateList(List<FriendData> list) {
        // Keeps the caller's list object itself, not a copy.
        giveList = list;

        MallGiftItem item;
        List<ulong> roleIDList = new List<ulong>();
        for (int i = 0; i < giveList.Count; i++) {
            if (i < friendItemList.Count) {
                item = friendItemList[i];
            }
            else {
                item = new MallGiftItem(itemClone);
                friendItemList.Add(item);
            }

            roleIDList.Add(giveList[i].Id);
            item.SetData(giveList[i]);
            item.SetLocalPos(itemClonePosX, itemClonePosY - itemHeight * i);
            // The click handler is assigned, not added, so setting it again on a reused row does
            // not stack handlers.
            item.GetButton().onClick = OnClickSelect;
            item.SetActive(true);
        }

        if (giveList.Count < friendItemList.Count) {
            for (int i = giveList.Count; i < friendItemList.Count; i++)
                friendItemList[i].SetActive(false);
        }

        goEmpty.SetActive(list.Count <= 0);
        // Asks for VIP names for every listed friend id; the answer comes back through the
        // Receive_VIP_Name event and UpdateVIPName.
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(roleIDList, false);
    }

    void UpdateView()
    {
        newProductID = Singleton<MallModel>.Instance.newProductID;
        int id = (int)newProductID;

        // With no current product, the method returns here and the icon and labels keep whatever
        // they showed before.
        if (id <= 0)
            return;

        int type = TData<TMall>.GetData(id).type;
        string name = ""; string image = "";

        // The TMall type picks which table holds the name and image: 2 is a speed effect, 3 is a
        // light, and any other value looks up a player body by item id, using its head image.
        switch (type)
        {
            case 2:
                TSpeedEffect dataSpeedEffect = TData<TSpeedEffect>.GetData(id);
                name = dataSpeedEffect.name;
                image = dataSpeedEffect.image;
                break;
            case 3:
                TLight dataLight = TData<TLight>.GetData(id);
                name = dataLight.name;
                image = dataLight.bigImage;
                break;
            default:
                TPlayer dataPlayer = TPlayer.GetBodyByItemID(newProductID);
                name = dataPlayer.name;
                image = dataPlayer.head;
                break;
        }

        // In asset bundle mode the texture is set later in a callback. Otherwise it is loaded at
        // once from the head image folder path.
        if (AppStart.UseAssetbundle) {
            AssetManager.Instance.LoadAsset<Texture>(image, (Texture tex) => {
                texIcon.mainTexture = tex;
            });
        }
        else {
            Texture tex = ResManager.Instance.Load(string.Format("AssetBundle/Image/head/{0}", image), typeof(Texture)) as Texture;
            texIcon.mainTexture = tex;
        }
        
        lblGiftTip.text = TLanguage.GetContent(240932, name);
        lblPrice.text = TLanguage.GetContent(240929, TMall.GetCostLeafByID(newProductID));
        // Shows the price in gold leaves and the player's current gold leaf balance.
        lblCount.text = TLanguage.GetContent(240930, World.myInfo.goldLeaves);
    }

    void UpdateVIPName() {
        foreach (MallGiftItem item in friendItemList) {
            item.SetName();
        }
    }

    /// <summary>
    /// Marks only the clicked row as selected and stores its friend as the recipient; every other
    /// row is deselected.
    /// </summary>
    void OnClickSelect(GameObject go) {
        for (int i = 0; i < friendItemList.Count; i++)
        {
            if (go == friendItemList[i].GetButton().gameObject) {
                friendItemList[i].SetSelected(true);
                currentFriendData = friendItemList[i].playerData;
            }
            else
                friendItemList[i].SetSelected(false);
        }
    }

    UIInput input;
    UIScrollView scrollView;
    GameObject goEmpty;
    GameObject itemClone;
    UITexture texIcon;
    UILabel lblEmpty;
    UILabel lblGiftTip;
    UILabel lblPrice;
    UILabel lblCount;
    Button viewMask;
    Button btnGift;
    Button btnClose;

    /// <summary>
    /// With no friend selected, it shows a warning for 2 seconds. Otherwise the message is the text
    /// of a language entry, whose id comes from the global parameter new_present_content, filled
    /// with the sender's role name and followed by the typed input. int.Parse throws if that
    /// parameter is not numeric.
    /// </summary>
    void ClickBtnGift(GameObject go) {
        if (currentFriendData == null) {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240653), 2);
        }
        else {
            string str = TGlobalParam.GetString("new_present_content");
            string content = TLanguage.GetContent(int.Parse(str), Singleton<PersonCenterModule>.Instance.GetRoleName());
            Singleton<MallModel>.Instance.GiveClothes(currentFriendData.Id, content + input.value);
        }
    }

    void ClickBtnClose(GameObject go) { CloseView(0); }
    #endregion End
}
