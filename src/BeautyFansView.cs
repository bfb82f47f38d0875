/*
 * Shows a popup listing a page of fans with their flower counts, plus the total flowers received.
 * Opening the view asks BeautyModel for the next page of ranks. UpdateView then reads
 * BeautyModel.fansListVo, creates one BeautyFansItem per entry in a five-column grid, and requests
 * head image URLs for all listed ids. UpdateHead receives those URLs and hands each one to the
 * matching item. Destory resets the page counter and clears the local lists and the model's fan
 * list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;

public class BeautyFansItem : ItemView
{
    private UISprite spHead,spHeadGarland;
    private UITexture texHead;
    private HeadItem headItem;
    private UILabel lblName, lblFlower;
    private Button btnPersonCenter;
    /// <summary>
    /// Set by SetData; SetName and SetHead do nothing while it is null, so SetData has to come
    /// first.
    /// </summary>
    public BeautyData fdata;

    public BeautyFansItem(GameObject go)
    {
        transform = (UnityEngine.Object.Instantiate(go) as GameObject).transform;
        transform.parent = go.transform.parent;
        transform.localScale = Vector3.one;
        transform.localPosition = go.transform.localPosition;
        FillNameData(transform);

        spHead = this.FindComponent<UISprite>("HeadFg");
        texHead = this.FindComponent<UITexture>("HeadTex");
        lblName = this.FindComponent<UILabel>("LblFans");
        lblFlower = this.FindComponent<UILabel>("LblGift");
        headItem = new HeadItem(spHead, texHead);
        spHeadGarland = this.FindComponent<UISprite>("HeadGarland");
        btnPersonCenter = transform.FindChild("BtnPersonCenter").GetComponent<Button>();
        btnPersonCenter.onClick = ClickPersonCenter;
        // The garland starts hidden and is passed to SetVIPGarland in SetName afterwards.
        NGUITools.SetActive(spHeadGarland, false);
    }

    public void SetData(BeautyData data)
    {
        fdata = data;
        SetName(data.name);        
        lblFlower.text = data.flowers.ToString();
    }

    public void SetName(string name)
    {
        if (fdata == null) return;

        lblName.text = name;
        // The name label and the garland sprite are handed to PersonCenterModule together with the
        // fan's id.
        Singleton<PersonCenterModule>.Instance.SetVIPName(fdata.id, lblName, 1);
        Singleton<PersonCenterModule>.Instance.SetVIPGarland(fdata.id, spHeadGarland);
    }

    public void SetHead(string headUrl)
    {        
        if (fdata == null) return;

        // For the local player (World.pid), the head URL comes from the player's own person-centre
        // data instead of the loaded URL.
        if (World.pid == fdata.id)
            headItem.SetData(fdata.id, Singleton<PersonCenterModule>.Instance.myPcData.headUrl, false);
        else
            headItem.SetData(fdata.id, headUrl, false);
    }

    private void ClickPersonCenter(GameObject go)
    {       
        Singleton<PersonCenterModule>.Instance.OpenCenterView(fdata.id);
    }   
}

public class BeautyFansView : BaseView<BeautyFansView>
{
    public override string prefabName { get { return "BeautyFansView"; } }
    public override ViewLayer layerType { get { return ViewLayer.UI2; } }
    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override bool isFullUI { get { return false; } }
    public override bool isNeedShowBg { get { return true; } }

    private Vector2 posFansItem;
    private int itemGapX = 165;
    private int itemGapY = 160;
    /// <summary>
    /// firstNum is the 1-based start of the next requested page; perPageNum entries are requested
    /// at a time.
    /// </summary>
    private byte firstNum = 1;
    private byte perPageNum = 30;

    private UILabel lblReceive, lblFans;
    private UIScrollView fansList;
    private GameObject itemClone;
    private Button btnClose;

    private List<ulong> listHeadPid = new List<ulong>();
    private List<BeautyFansItem> listFansItem = new List<BeautyFansItem>();
    private Dictionary<ulong, string> myheads = new Dictionary<ulong, string>();

    protected override void Init()
    {
        itemClone = FindTransform("FansItem").gameObject;
        itemClone.SetActive(false);
        posFansItem = itemClone.transform.localPosition;
        lblReceive = this.FindComponent<UILabel>("LblReceive");
        lblFans = this.FindComponent<UILabel>("LblFans");
        fansList = this.FindComponent<UIScrollView>("FansList");       
        btnClose = this.FindComponent<Button>("BtnClose");
        btnClose.onClick = ClickBtnClose;        
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();        
        // The request starts at firstNum, which is then moved one page on: 1 becomes 31 after the
        // first open.
        Singleton<BeautyModel>.Instance.GetFansRank(firstNum, perPageNum);
        firstNum += perPageNum;
    }

    public override void Destory()
    {
        base.Destory();
        // Resetting firstNum and the lists here means the next open starts again from the first
        // page, with no leftover items or head ids.
        firstNum = 1;
        fansList.ResetPosition();
        myheads.Clear();
        listHeadPid.Clear();
        listFansItem.Clear();
        Singleton<BeautyModel>.Instance.fansListVo.Clear();
    }

    public void UpdateView()
    {
        // Skipped until the view is both open and loaded, since the widgets are looked up only in
        // Init.
        if (!isOpened || !isLoaded)
            return;

        var list = Singleton<BeautyModel>.Instance.fansListVo;

        lblReceive.text = Singleton<BeautyModel>.Instance.flowerReceive.ToString();
        if (Singleton<BeautyModel>.Instance.fansCount != 0)
            lblFans.text = string.Format(TLanguage.GetContent(241155), Singleton<BeautyModel>.Instance.fansCount);
        else
            lblFans.text = TLanguage.GetContent(241156);        

        for (int i = 0; i < list.Count; i++)
        {
            BeautyFansItem item = new BeautyFansItem(itemClone);
            item.SetData(list[i]);
            item.SetActive(true);
            // Five entries per row: entry 7 lands in column 2 and row 1, at posFansItem.x + 330
            // and posFansItem.y - 160.
            item.SetLocalPos(posFansItem.x + itemGapX * (i % 5), posFansItem.y - i / 5 * itemGapY);
            listHeadPid.Add(list[i].id);
            listFansItem.Add(item);
        }

        // All ids are gathered in listHeadPid, so every head URL is requested in one call with
        // UpdateHead as the callback.
        AssetManager.Instance.LoadHeadUrl(listHeadPid, UpdateHead);
    }

    public void UpdateHead(Dictionary<ulong, string> heads)
    {
        // Callbacks registered for the previous batch of URLs are removed before the new
        // dictionary replaces it.
        foreach (var url in myheads.Values)
        {
            AssetManager.Instance.RemoveHeadCallback(url);
        }

        myheads = heads;

        for (int i = 0; i < listFansItem.Count; i++)
        {
            // Items whose id has no URL in the result keep their current head.
            if (heads.ContainsKey(listFansItem[i].fdata.id))
            {
                listFansItem[i].SetHead(heads[listFansItem[i].fdata.id]);
            }
        }
    }

    private void ClickBtnClose(GameObject go)
    {
        CloseView(0);
    }
}
