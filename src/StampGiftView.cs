/*
 * Lets the player give one copy of a stamp to a friend. StampItem stores the stamp in
 * StampModel.currentGiftStamp and opens this view, which reads that stamp on open. It then fills a
 * pooled list of StampGiftItem rows from FriendModel and asks PersonCenterModule for VIP names;
 * these arrive through the Receive_VIP_Name event and relabel the rows. Clicking a row selects
 * only that friend. OK checks the stamp count and the selection, then asks for confirmation before
 * StampModel.GiveStamp sends the gift with the typed message. UpdateView closes the view once the
 * stamp leaves the model or its count reaches zero.
 */
using Com.Data;
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;
using Com.Game.Behavior.Model;
using Com.Game.Behavior.View;

public class StampGiftItem : ItemView
{
    public FriendData playerData;
    UILabel playerDesc;

    UISprite playerBg;
    BoxCollider playerBox;
    public StampGiftItem(GameObject go)
    {
        // Cloned like the other list items: same parent and position as the template, unit scale.
        transform = GameObject.Instantiate(go).transform;
        transform.parent = go.transform.parent;
        transform.localScale = Vector3.one;
        transform.localPosition = go.transform.localPosition;
        FillNameData(transform);
        playerDesc = this.FindComponent<UILabel>("LblPlayerName");
        playerBg = this.FindComponent<UISprite>("playerSelectBg");
        playerBox = transform.GetComponent<BoxCollider>();
    }

    public void SetData(FriendData data)
    {
        playerData = data;
        // The label reads the name followed by the id in brackets, e.g. "Name(1001)"; SetName
        // later passes the same label and id to the base SetName.
        playerDesc.text = data.Name + "(" + data.Id + ")";
    }

    public void SetName()
    {
        SetName(playerData.Id, playerDesc, 1);
    }

    public void SetPos(float x, float y)
    {
        transform.localPosition = new Vector2(x, y);
    }

    public void SetSelected(bool isSelected)
    {
        playerBg.SetActive(isSelected);
    }

    public Button GetButton()
    {
        // The Button is read from the item's root each time; UpdateList assigns its click handler.
        return transform.GetComponent<Button>();
    }
}

public class StampGiftView : BaseView<StampGiftView>
{
    /// <summary>
    /// Every gift sends exactly this many copies, so OK refuses only when the held count is 0.
    /// </summary>
    static uint giveCount = 1;
    /// <summary>
    /// Row spacing: row i is placed i*50 below the template, so row 3 sits 150 below.
    /// </summary>
    public static float itemHeight = 50;
    public StampData stampData;
    UILabel lblStampName;
    UILabel lblEmpty;
    UITexture stampIcon;
    UIInput input;
    UIScrollView scrollView;
    GameObject goEmpty;
    GameObject itemClone;
    Button viewMask;
    Button btnOK;
    Button btnCancel;

    List<FriendData> giveList = new List<FriendData>();
    List<StampGiftItem> friendItemList = new List<StampGiftItem>();
    FriendData currentFriendData;

    float itemClonePosX;
    float itemClonePosY;
    public override string prefabName
    {
        get
        {
            return "StampGiftView";
        }
    }
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.UI2;
        }
    }
    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
        }
    }
    public override bool isFullUI
    {
        get
        {
            return false;
        }
    }
    public override bool isNeedShowBg
    {
        get
        {
            return false;
        }
    }
    public override bool isCloseMainUI
    {
        get
        {
            return false;
        }
    }

    protected override void Init()
    {
        lblStampName = this.FindComponent<UILabel>("LblStampName");
        stampIcon = this.FindComponent<UITexture>("StampIcon");
        input = this.FindComponent<UIInput>("Input");
        scrollView = this.FindComponent<UIScrollView>("StampGiftList");
        lblEmpty = this.FindComponent<UILabel>("LblEmpty");
        goEmpty = FindTransform("GoEmpty").gameObject;
        itemClone = this.FindComponent<Transform>("StampGiftItem").gameObject;
        viewMask = this.FindComponent<Button>("Bg");
        btnOK = this.FindComponent<Button>("BtnOK");
        btnCancel = this.FindComponent<Button>("BtnCancel");
        itemClonePosX = itemClone.transform.localPosition.x;
        itemClonePosY = itemClone.transform.localPosition.y;
        lblEmpty.text = TLanguage.GetContent(240655);
        viewMask.onClick = OnClickCancel;
        btnOK.onClick = OnClickOK;
        btnCancel.onClick = OnClickCancel;
        // Registered on load and removed in Destory, so the listener does not outlive the view.
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Set by StampItem.OnClickGift just before it opens this view.
        stampData = Singleton<StampModel>.Instance.currentGiftStamp;
        UpdateList(Singleton<FriendModel>.Instance.GetEach());
        UpdateView();
        lblStampName.text = stampData.name + "(*" + stampData.count + ")";
        // Null matches no row's button, so every row is deselected; currentFriendData is then
        // cleared so no friend carries over from the previous opening.
        OnClickSelect(null);
        currentFriendData = null;
    }

    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
        scrollView.ResetPosition();
    }

    public override void Destory()
    {
        base.Destory();
        giveList.Clear();
        friendItemList.Clear();
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    public void UpdateView()
    {
        if (!isOpened || !isLoaded)
            return;
        // The stamp is re-read from the model so the shown count tracks gifts already sent. When
        // the count has dropped to zero or the stamp has left the table, nothing is left to give
        // and the view closes.
        if (stampData.count <= 0 || !Singleton<StampModel>.Instance.stamps.ContainsKey(stampData.id))
        {
            CloseView();
            return;
        }
        else
        {
            stampData = Singleton<StampModel>.Instance.stamps[stampData.id];
        }
        if (AppStart.UseAssetbundle)
        {
            AssetManager.Instance.LoadAsset<Texture>(stampData.picture, (tex) => { stampIcon.mainTexture = tex; });
        }
        else
        {
            var tem = (ResManager.Instance.Load(string.Format("AssetBundle/Image/stamp/{0}", stampData.picture), typeof(UnityEngine.Texture))) as Texture;
            stampIcon.mainTexture = tem;
        }
        lblStampName.text = stampData.name + "(*" + stampData.count + ")";
    }
    public void UpdateList(List<FriendData> list)
    {
        giveList = list;
        StampGiftItem item;
        List<ulong> pidList = new List<ulong>();
        for (int i = 0; i < giveList.Count; i++)
        {
            if (i < friendItemList.Count)
            {
                item = friendItemList[i];
            }
            else
            {
                item = new StampGiftItem(itemClone);
                friendItemList.Add(item);
            }
            pidList.Add(giveList[i].Id);
            item.SetData(giveList[i]);
            item.SetPos(itemClonePosX, itemClonePosY - itemHeight * i);
            item.GetButton().onClick = OnClickSelect;
            item.SetActive(true);
        }
        // Pooled rows beyond the new list are hidden instead of destroyed.
        if (giveList.Count < friendItemList.Count)
        {
            int i = giveList.Count;
            for (; i < friendItemList.Count; i++) friendItemList[i].SetActive(false);
        }
        // The empty hint shows only for an empty friend list, and the template stays hidden.
        goEmpty.SetActive((list.Count <= 0));
        itemClone.SetActive(false);

        // Every listed friend id goes out in one request; the answer triggers UpdateVIPName.
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pidList, false);
    }

    private void UpdateVIPName()
    {
        foreach (var item in friendItemList)
        {
            item.SetName();
        }
    }

    void OnClickSelect(GameObject go)
    {
        for (int i = 0; i < friendItemList.Count; i++)
        {
            // Single selection: the clicked row shows its background and its friend becomes
            // current, and every other row is cleared.
            if (go == friendItemList[i].GetButton().gameObject)
            {
                friendItemList[i].SetSelected(true);
                currentFriendData = friendItemList[i].playerData;
            }
            else
                friendItemList[i].SetSelected(false);
        }
    }

    void OnClickOK(GameObject go)
    {
        // Checks run in order: stamp count first, then a chosen friend, and only then the confirm
        // dialog.
        if (stampData.count < giveCount)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240652), 2f);
        }
        else
        {
            if (currentFriendData == null)
            {
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240653), 2f);
            }
            else
                Singleton<ConfirmView>.Instance.ShowSureCancel(string.Format(TLanguage.GetContent(240654), currentFriendData.Name), ConfirmBtnType.Sure, () =>
                {
                    // Runs only when the player confirms. The server's result comes back as 2503
                    // in StampControl, while StampView is refreshed right away.
                    Singleton<StampModel>.Instance.GiveStamp(currentFriendData.Id, stampData.id, giveCount, input.value);
                    Singleton<StampView>.Instance.UpdateView();
                }, ConfirmBtnType.Cancel);
        }
    }

    void OnClickCancel(GameObject go)
    {
        CloseView();
    }
}
