/*
 * Looks up one family by its numeric id. Submitted text is parsed as a ulong and sent through
 * FamilyControl, and the result arrives in UpdateView. UpdateView destroys any earlier result rows
 * and builds one fresh FamilySearchItem from the hidden template. Unlike the pooled lists
 * elsewhere, result rows are destroyed on each update and when the view closes. The Near button
 * swaps this view for FamilyNearView.
 */
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;
using Com.Data;

public class FamilySearchItem : ItemView
{
    private ulong familyID;

    private UILabel lblID;
    private UISprite headImg;
    private UILabel lblName;
    private UILabel lblRank;
    private UILabel lblScore;
    private UILabel lblMembers;
    private UILabel lblFans;
    private Button btnPersonCenter;
    private Button btnJoin;

    /// <summary>
    /// Clones the template passed in and parents the clone next to it, so callers pass the template
    /// itself, not an instance of it.
    /// </summary>
    public FamilySearchItem(GameObject go)
    {
        transform = Object.Instantiate(go).transform;
        transform.parent = go.transform.parent;
        FillNameData(transform);

        lblID = FindComponent<UILabel>("LblID");
        headImg = FindComponent<UISprite>("HeadImg");
        lblName = FindComponent<UILabel>("LblName");
        lblRank = FindComponent<UILabel>("LblRank");
        lblScore = FindComponent<UILabel>("LblScore");
        lblMembers = FindComponent<UILabel>("LblMembers");

        lblFans = FindComponent<UILabel>("LblFans");
        btnPersonCenter = FindComponent<Button>("BtnPersonCenter");
        btnJoin = FindComponent<Button>("BtnJoin");
        btnJoin.onClick = OnClickJoin;
        btnPersonCenter.onClick = OnClickPersonCenter;
    }

    public void UpdateHead(string url)
    {
    }

    public void SetData(FamilyData data)
    {
        familyID = data.fid;
        lblID.text = data.fid.ToString();
        headImg.spriteName = FamilyModel.GetFamilyFlagIconName(data.flag);
        lblName.text = data.name;
        // A cupRank of 0 counts as unranked and shows a localized text instead of the number.
        if (data.cupRank == 0)
            lblRank.text = TLanguage.GetContent(240207); //暂无
        else
            lblRank.text = data.cupRank.ToString();

        lblScore.text = data.curCup.ToString();
        // The member limit here comes from FamilyModel by level, while FamilyNearItem reads it
        // from the TFamily table.
        lblMembers.text = string.Format("{0}/{1}", data.memberNum.ToString(), FamilyModel.GetFamilyMembersLimitByLevel(data.level));

        lblFans.text = data.fansNum.ToString();
    }


    public void OnClickJoin(GameObject go)
    {
        Singleton<FamilyControl>.Instance.JoinFamilyReq(familyID);
    }

    public void OnClickPersonCenter(GameObject go)
    {
        Singleton<FamilyModel>.Instance.OpenOtherFamilyView(familyID);
    }
}

public class FamilySearchView : BaseView<FamilySearchView>
{
    private Button btnNear;
    private UIInput searchInput;

    private GameObject itemClone;

    private UIScrollView scrollView;
    private List<FamilySearchItem> itemList = new List<FamilySearchItem>();

    #region BaseView
    public override string prefabName
    {
        get { return "FamilySearchView"; }
    }

    public override bool isFullUI
    {
        get { return true; }
    }

    public override bool isNeedShowBg
    {
        get { return true; }
    }

    public override ViewType viewType
    {
        get { return ViewType.NormalView; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.UI2; }
    }

    protected override void Init()
    {
        scrollView = FindComponent<UIScrollView>("SearchList");
        
        itemClone = FindTransform("SearchItem").gameObject;
        itemClone.SetActive(false);
        searchInput = FindComponent<UIInput>("Input");
        FindComponent<Button>("BtnClose").onClick = ClickbtnClose;
        // Pressing submit in the input field runs onSubmit and so SearchFamily; no separate search
        // button is wired in Init.
        EventDelegate.Add(searchInput.onSubmit, onSubmit);
        btnNear = FindComponent<Button>("BtnNear");
        btnNear.label.text = TLanguage.GetContent(240415);
        btnNear.onClick = ClickNear;
    }

    public override void Destory()
    {
        base.Destory();
        itemList.Clear();
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
    }
    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
        ClearView();
    }
    #endregion

    #region Search

    void onSubmit()
    {
        SearchFamily();
    }
    /// <summary>
    /// Empty text and text that does not parse as a ulong both show the same two-second notice.
    /// Examples are "abc", "-5", or a number larger than ulong's maximum. Only a valid id reaches
    /// the request.
    /// </summary>
    void SearchFamily()
    {
        if (string.IsNullOrEmpty(searchInput.value))
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240408), 2f);
            return;
        }
        ulong fid;
        if (!ulong.TryParse(searchInput.value, out fid))
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240408), 2f);
            return;
        }
        Singleton<FamilyControl>.Instance.GetFamilySearchList(fid);
    }

    /// <summary>
    /// Ignored unless the view is open and loaded. Each result replaces the previous one, so the
    /// list holds one row at most.
    /// </summary>
    public void UpdateView(FamilyData data)
    {
        if (!isOpened || !isLoaded) return;
        ClearView();

        FamilySearchItem item = new FamilySearchItem(itemClone);
        // Copies the template's local position so the single result appears where the template
        // sits in the layout.
        item.transform.localPosition = itemClone.transform.localPosition;
        item.transform.localScale = Vector3.one;
        item.SetData(data);
        item.SetActive(true);
        itemList.Add(item);
    }

    /// <summary>
    /// Destroys the row GameObjects and empties the list, so the next UpdateView starts from
    /// nothing; it also runs when the view closes.
    /// </summary>
    public void ClearView()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            Object.Destroy(itemList[i].transform.gameObject);
        }
        itemList.Clear();
    }
    #endregion
    #region Event Handle
    private void ClickbtnClose(GameObject go)
    {
        CloseView(0);
    }

    /// <summary>
    /// Closes this view before opening FamilyNearView, so the two are not open at the same time.
    /// </summary>
    private void ClickNear(GameObject go)
    {
        CloseView(0);
        Singleton<FamilyNearView>.Instance.OpenView(0);
    }
    #endregion


}
