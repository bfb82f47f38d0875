/*
 * Builds a popup with two tabs, a description page and a reward page, where the reward page shows
 * three entries cloned from templates: a garland, an image and a name. BeautyDescItem clones its
 * template next to the original, hides the original, and looks up child widgets according to its
 * BeautyDescType. Each SetData overload accepts only the kinds of data its type supports and logs
 * an error otherwise. BeautyDescView.Init creates the three entries, wires the tab and close
 * buttons and calls InitView. InitView places the entries relative to the garland entry, fills
 * them with fixed ids and texts, and selects the description tab.
 */
using UnityEngine;
using System;
using Com.Data;

/// <summary>
/// One reward entry of the popup; curType decides which of the widget fields below are looked up
/// and which SetData overload does any work.
/// </summary>
public class BeautyDescItem : ItemView {
    private BeautyDescType curType;
    private UISprite spHeadGarland,spGarlandEdge1,spGarlandEdge2;
	private UILabel lblGarlandName;
	private UITexture texItem;
	private UISprite point;
	private UILabel lbl1;
	private UILabel lbl2;

	public BeautyDescItem(GameObject go, BeautyDescType type = BeautyDescType.Image)
	{
		// The clone takes the template's parent and position and a unit scale, so it appears where
		// the template was; the template itself is then deactivated.
		transform = (UnityEngine.Object.Instantiate(go) as GameObject).transform;
		transform.parent = go.transform.parent;
		transform.localScale = Vector3.one;
		transform.localPosition = go.transform.localPosition;
		FillNameData(transform);
		
		go.SetActive(false);
        curType = type;
        switch (type)
        {
            case BeautyDescType.Garland:
                spHeadGarland = this.FindComponent<UISprite>("HeadGarland");
                spGarlandEdge1 = this.FindComponent<UISprite>("GarlandEdge1");
                spGarlandEdge2 = this.FindComponent<UISprite>("GarlandEdge2");
                lblGarlandName = this.FindComponent<UILabel>("LblGarlandName");
                break;
            // Name entries need no type-specific widgets; only the shared labels below are looked
            // up for them.
            case BeautyDescType.Name:

                break;
            case BeautyDescType.Image:
                texItem = this.FindComponent<UITexture>("TexItem");
                break;
        }

        // Looked up for every type, since SetCondition is called on all three entries.
        lbl1 = this.FindComponent<UILabel>("Lbl1");
        lbl2 = this.FindComponent<UILabel>("Lbl2");
        point = this.FindComponent<UISprite>("Bg6");
	}

	/// <summary>
	/// Only a Garland entry accepts an item id: the item's extend field is parsed as an unsigned
	/// number and picks the garland head sprite and its two edge sprites. UInt32.Parse throws if
	/// extend is not a plain non-negative number.
	/// </summary>
	public void SetData(int itemID)
	{
        if (curType == BeautyDescType.Garland)
        {
            transform.gameObject.SetActive(true);
            UInt32 ge = UInt32.Parse(Com.Data.TItems.GetData(itemID).extend);
            spHeadGarland.spriteName = TGarland.GetGarlandByID(ge);
            spGarlandEdge1.spriteName = TGarland.GetGarlandEdgeByID(ge, 0);
            spGarlandEdge2.spriteName = TGarland.GetGarlandEdgeByID(ge, 1);
            lblGarlandName.text = TItems.GetNameByID(itemID);
            
        }
        else
        {
            OutLog.Error(this, "beauty desc view set error data : " + itemID.GetType() + " " + itemID);
        }
	}

    /// <summary>
    /// Image entries treat the string as an image path: it is loaded asynchronously from an asset
    /// bundle, or synchronously from the resource folder under AssetBundle/Image/snake/. Name
    /// entries only become visible and ignore the string.
    /// </summary>
    public void SetData(string str)
    {
        if (curType == BeautyDescType.Image)
        {
            string url = str;
            transform.gameObject.SetActive(true);
            if (AppStart.UseAssetbundle)
                AssetManager.Instance.LoadAsset<Texture>(url, (tex) => { texItem.mainTexture = tex; },null,false,true);
            else
            {
                Texture tex = ResManager.Instance.Load("AssetBundle/Image/snake/" + string.Format("{0}", url), typeof(Texture)) as Texture;
                texItem.mainTexture = tex;
            }
        }
        else if (curType == BeautyDescType.Name)
        {
            transform.gameObject.SetActive(true);
        }
        else
        {
            OutLog.Error(this, "beauty desc view set error data : " + str.GetType() + " " + str);
        }
    }

    /// <summary>
    /// Fills the two condition labels from language ids. With con2 at 0 the second label and the
    /// Bg6 sprite are hidden, though lbl2 text is still assigned.
    /// </summary>
    public void SetCondition(int con1, int con2 = 0)
    {

        NGUITools.SetActive(point, con2 != 0);
        NGUITools.SetActive(lbl2, con2 != 0);
        lbl1.text = TLanguage.GetContent(con1);
        lbl2.text = TLanguage.GetContent(con2);
    }

}

public class BeautyDescView : BaseView<BeautyDescView>
{
    public override string prefabName { get { return "BeautyDescView"; } }
    public override ViewLayer layerType { get { return ViewLayer.UI2; } }
    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override bool isFullUI { get { return false; } }
    public override bool isNeedShowBg { get { return true; } }

    private Vector2 descPos;
    private int itemGapX = 430;
    private int itemGapY = 340;
    private UILabel lblDesc;
    private GameObject goDesc, goReward;
	private BeautyDescItem GarlandItem,NameItem,ImageItem;
	private Button btnDesc,btnReward,btnClose;

    protected override void Init()
    {
        goDesc = FindTransform("GoDesc").gameObject;
        goReward = FindTransform("GoReward").gameObject;

        lblDesc = this.FindComponent<UILabel>("LblDesc");

        GarlandItem = new BeautyDescItem(FindTransform("RewardFlowerItem").gameObject,BeautyDescType.Garland);
        ImageItem = new BeautyDescItem(FindTransform("RewardImageItem").gameObject, BeautyDescType.Image);
        NameItem = new BeautyDescItem(FindTransform("RewardNameItem").gameObject, BeautyDescType.Name);

        btnDesc = this.FindComponent<Button>("BtnDesc");
        btnReward = this.FindComponent<Button>("BtnReward");
        btnClose = this.FindComponent<Button>("BtnClose");
        btnDesc.onClick = ClickTabButton;
        btnReward.onClick = ClickTabButton;
        btnClose.onClick = ClickBtnClose;

        InitView();
    }

    /// <summary>
    /// Positions are derived from the garland entry, so GarlandItem must already exist. With
    /// descPos at (0,0), the image entry goes to (430,0) and the name entry to (0,-340).
    /// </summary>
    private void InitView()
    {
        descPos = GarlandItem.transform.localPosition;
        ImageItem.transform.localPosition = new Vector2(descPos.x + itemGapX, descPos.y);
        NameItem.transform.localPosition = new Vector2(descPos.x, descPos.y - itemGapY);
        lblDesc.text = TLanguage.GetContent(241195);        

        GarlandItem.SetData(550303);
        GarlandItem.SetCondition(241196, 241197);

        ImageItem.SetData("");
        ImageItem.SetCondition(241198, 241199);

        NameItem.SetData("你的名字");
        NameItem.SetCondition(241200, 0);

        ClickTabButton(btnDesc.gameObject);
    }

    /// <summary>
    /// Shared by both tab buttons: the clicked button's page is shown, its background gets the
    /// selected sprite and the other button gets the unselected one. For the sprites, any object
    /// other than btnDesc counts as the reward tab.
    /// </summary>
    private void ClickTabButton(GameObject go)
    {
        goDesc.SetActive(go == btnDesc.gameObject);
        goReward.SetActive(go == btnReward.gameObject);
        if (go == btnDesc.gameObject)
        {
            btnDesc.background.spriteName = "button-xuanzhong2";
            btnReward.background.spriteName = "button-weixuanzhong2";
        }
        else
        {
            btnReward.background.spriteName = "button-xuanzhong2";
            btnDesc.background.spriteName = "button-weixuanzhong2";
        }
    }

    private void ClickBtnClose(GameObject go)
    {
        CloseView(0);
    }
}
