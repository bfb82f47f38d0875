/*
 * Drives a full-screen leaderboard with four top tabs (Person, Fans, Guild, Popularity), each with
 * up to three sub-tabs, giving twelve slots keyed top index × 3 + sub index. Selecting a sub-tab
 * either shows the slot's cached rows from RankModel or asks RankModel for a page. Results come
 * back through OnGetRankList and OnGetRankMine, which fill the cache, redraw pooled row objects
 * and the player's own row, then request head images and VIP names. Ending a drag past a threshold
 * requests the next page, whose start rank is tracked per slot in listFirstNum and handed over
 * through RankControl.first_num. Opening the view clears all twelve caches and starts on the
 * Person tab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;

public class RankView : BaseView<RankView>
{
    /// <summary>
    /// Head image file names keyed by player id from the last UpdateHead call; their callbacks are
    /// removed from AssetManager before the next set replaces them.
    /// </summary>
    private Dictionary<ulong, string> myheads = new Dictionary<ulong, string>();
    /// <summary>
    /// Pool of row objects cloned from itemClone; row i sits at index i and is hidden rather than
    /// destroyed when a shorter list is shown.
    /// </summary>
    private List<RankItem> itemList = new List<RankItem>();

    private float btnGap = 7;
    /// <summary>
    /// Row spacing in the list; also the scroll unit in DragFinished and the amount the sub-tab
    /// background and the clip region shrink or grow.
    /// </summary>
    private float itemHeight = 85;
    /// <summary>
    /// Selected top tab as (int)RankType, or -1 after ClearView so the next ClickTab always counts
    /// as a change.
    /// </summary>
    private int currentIndex = -1;
    /// <summary>
    /// Selected slot, currentIndex * 3 + sub-tab index, used as the key into the RankModel caches
    /// and listFirstNum.
    /// </summary>
    private int currentSecIndex = -1;
    private Button btnClose, btnArea, btnPerson, btnFans, btnGuild, btnPopularity;

    private UILabel LblTitle2, LblTitle3, LblTitle4;
    private UISprite ImgTitle1;

    private UIWidget rankSecBg;

    private RankItem myRankItem;
    private Transform itemParent;
    private UIScrollView scrollView;
    private GameObject itemClone;
    /// <summary>
    /// Template row position is the origin for pooled rows; itemBgHeight is the sub-tab
    /// background's full three-button height, kept so ClickTab can restore it.
    /// </summary>
    private float itemStartX, itemStartY, itemBgHeight;

    /// <summary>
    /// Clip region as laid out in the prefab (centre x, centre y, width, height), the base
    /// UpdateMyRank always derives from.
    /// </summary>
    private Vector4 scrollViewBg;

    /// <summary>
    /// Set when DragFinished sends a page request, so the drag-finish right after it only clears
    /// the flag instead of requesting again; OnGetRankList also clears it.
    /// </summary>
    private bool dragTag = false;

    #region 二级标签初始化参数

    private GameObject goSecondTab;//二级标签总底图
    private RankControl rc;
    private RankModel rm;
    private Button btnStab1, btnStab2, btnStab3;

    private Vector3 BtnPos, TabPos;
    private List<GameObject> listTwoStatusBtn = new List<GameObject>();
    private List<GameObject> listTwoStatusBtnBg = new List<GameObject>();
    private List<GameObject> listTwoStatusSecondBtn = new List<GameObject>();
    /// <summary>
    /// Filled by OnGetRankList with the ids added in that batch plus the player's own id, and
    /// reused by SelectSecondBtn for cached slots.
    /// </summary>
    private List<ulong> listHeadPid = new List<ulong>();//当次配的headPid
    /// <summary>
    /// Per-slot first rank of the next page to request; starts at 1 and advances by
    /// RankControl.range_num after each request.
    /// </summary>
    private Dictionary<int, ushort> listFirstNum = new Dictionary<int, ushort>();//需要到第几名
    /// <summary>
    /// BtnHeight is one top-tab button background plus btnGap, the vertical step between top tabs;
    /// BtnOffSet is a fixed drop of 45.
    /// </summary>
    private float BtnHeight, BtnOffSet;
    private UILabel btnStab1Lbl, btnStab2Lbl, btnStab3Lbl;
    #endregion

    #region Base

    public override string prefabName
    {
        get { return "RankView"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.UI2; }
    }

    public override ViewType viewType
    {
        get { return ViewType.NormalView; }
    }

    public override bool isFullUI
    {
        get { return true; }
    }

    public override bool isNeedShowBg
    {
        get { return true; }
    }

    /// <summary>
    /// Looks up all widgets once, wires handlers, and records the layout values (button and tab
    /// positions, background height, clip region, template row position) that later layout math is
    /// relative to.
    /// </summary>
    protected override void Init()
    {
        rc = Singleton<RankControl>.Instance;
        rm = Singleton<RankModel>.Instance;
        btnClose = FindComponent<Button>("BtnClose");
        btnClose.onClick = ClickbtnClose;

        btnArea = FindComponent<Button>("BtnArea");
        btnArea.onClick = ClickbtnArea;

        btnPerson = FindComponent<Button>("BtnPerson");
        FindComponent<UILabel>("BtnPersonLbl").text = TLanguage.GetContent(230007);
        btnPerson.onClick = ClickbtnPerson;

        btnFans = FindComponent<Button>("BtnFans");
        FindComponent<UILabel>("BtnFansLbl").text = TLanguage.GetContent(240099);
        btnFans.onClick = ClickbtnFans;

        btnGuild = FindComponent<Button>("BtnGuild");
        // Guild and Popularity top tabs are hidden when World.IsDJVersion() is true.
        btnGuild.SetActive(!World.IsDJVersion());
        FindComponent<UILabel>("BtnGuildLbl").text = TLanguage.GetContent(240599);
        btnGuild.onClick = ClickbtnGuild;

        btnPopularity = FindComponent<Button>("BtnPopularity");
        btnPopularity.SetActive(!World.IsDJVersion());
        btnPopularity.label.text = TLanguage.GetContent(240836);
        btnPopularity.onClick = ClickbtnPopularity;

        LblTitle2 = FindComponent<UILabel>("LblTitleName");
        LblTitle3 = FindComponent<UILabel>("LblTitlePos");
        LblTitle4 = FindComponent<UILabel>("LblTitleGrade");
        ImgTitle1 = FindComponent<UISprite>("ImgTitleGift");

        rankSecBg =FindTransform("RankSecondTabBg").GetComponent<UIWidget>();
        itemBgHeight = rankSecBg.height;

        // Background and highlight lists are filled in top-tab order, so SelectBtn's index i must
        // equal the (int)RankType of the matching tab.
        listTwoStatusBtnBg.Add(btnPerson.transform.FindChild("background").gameObject);
        listTwoStatusBtnBg.Add(btnFans.transform.FindChild("background").gameObject);
        listTwoStatusBtnBg.Add(btnGuild.transform.FindChild("background").gameObject);
        listTwoStatusBtnBg.Add(btnPopularity.transform.FindChild("background").gameObject);

        listTwoStatusBtn.Add(btnPerson.transform.FindChild("highlight").gameObject);
        listTwoStatusBtn.Add(btnFans.transform.FindChild("highlight").gameObject);
        listTwoStatusBtn.Add(btnGuild.transform.FindChild("highlight").gameObject);
        listTwoStatusBtn.Add(btnPopularity.transform.FindChild("highlight").gameObject);

        goSecondTab = FindTransform("RankSecondTab").gameObject;//二级标签总底图
        btnStab1 = FindComponent<Button>("BtnStab1");
        btnStab1Lbl = FindComponent<UILabel>("BtnStab1Lbl");
        btnStab1.onClick = Clickbtn;

        btnStab2 = FindComponent<Button>("BtnStab2");
        btnStab2Lbl = FindComponent<UILabel>("BtnStab2Lbl");
        btnStab2.onClick = Clickbtn;

        btnStab3 = FindComponent<Button>("BtnStab3");
        btnStab3Lbl = FindComponent<UILabel>("BtnStab3Lbl");
        btnStab3.onClick = Clickbtn;

        // Example: with a 60-high button background, BtnHeight is 67, so the Fans sub-tab panel
        // sits 67 lower than the Person one.
        BtnPos = btnPerson.transform.localPosition;
        TabPos = goSecondTab.transform.localPosition;
        BtnHeight = btnPerson.background.height + btnGap;
        BtnOffSet = 45;
        // Seeds twelve slots, four top tabs times three sub-tabs, each starting from rank 1.
        for (int i = 0; i < 12; i++)
        {
            listFirstNum.Add(i, 1);
        }

        listTwoStatusSecondBtn.Add(btnStab1.FindChild("highlight").gameObject);
        listTwoStatusSecondBtn.Add(btnStab2.FindChild("highlight").gameObject);
        listTwoStatusSecondBtn.Add(btnStab3.FindChild("highlight").gameObject);

        itemParent = FindTransform("RankList");
        scrollView = FindComponent<UIScrollView>("RankList");
        // Copied once here so UpdateMyRank rebuilds from the prefab values rather than compounding
        // its own changes.
        scrollViewBg = scrollView.panel.baseClipRegion;
        scrollView.onDragFinished = DragFinished;
      
        itemClone = FindTransform("RankItem").gameObject;
        itemClone.SetActive(false);
        itemStartX = itemClone.transform.localPosition.x;
        itemStartY = itemClone.transform.localPosition.y;
      
        // The player's own row is the MyItem object with a RankItem added, hidden until
        // UpdateMyRank gets a non-zero rank.
        myRankItem = FindTransform("MyItem").gameObject.AddComponent<RankItem>();
        myRankItem.SetActive(false);

        // Both listeners are removed again in Destory.
        EventDispatcher.AddEventListener<ulong>(GameEvent.Update_Follow, onUpdateFollow);
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        
        // RankModel's area type is reset before the first request when the player hides their
        // location.
        if (Singleton<PersonCenterModule>.Instance.IsHideMyLocation())
            Singleton<RankModel>.Instance.ResetAreaType();
        // ClearView sets currentIndex to -1, so ClickbtnPerson always lays out the sub-tabs and
        // selects the first one, which requests data because every cache is empty and every
        // version is 0.
        ClearView();
        ClickbtnPerson(null);
    }

    public override void AutoUpdateWhenTopClose() { }

    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
        // Scroll offset is reset on close so the next open starts at the top.
        scrollView.ResetPosition();
    }

    public override void Destory()
    {
        base.Destory();
        myheads.Clear();
        itemList.Clear();
        listHeadPid.Clear();
        listFirstNum.Clear();
        listTwoStatusBtn.Clear();
        listTwoStatusBtnBg.Clear();
        listTwoStatusSecondBtn.Clear();
        EventDispatcher.RemoveEventListener<ulong>(GameEvent.Update_Follow, onUpdateFollow);
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);

    }

    #endregion

    /// <summary>
    /// Requests the next page when the panel has scrolled past a point ten rows before the end of
    /// the pages already requested. Example: range_num 20 and first_num 41 give 85 × (20 × (40 /
    /// 20)) − 850 = 2550, so a drag ending with panel y above 2550 requests with first_num 41 and
    /// moves the slot's next start to 61.
    /// </summary>
    private void DragFinished()
    {
        rc.first_num = listFirstNum[currentSecIndex];
        if (scrollView.panel.transform.localPosition.y > (itemHeight * (rc.range_num * ((rc.first_num - 1) / rc.range_num)) - itemHeight * 10) && !dragTag)
        {
            dragTag = true;
            listFirstNum[currentSecIndex] = (ushort) (rc.first_num + rc.range_num);
            Singleton<RankModel>.Instance.GetRankList(currentSecIndex);
        }
        else
            dragTag = false;
    }

    /// <summary>
    /// Hides the pooled rows, starts a new empty pool, and resets all twelve slots to version 0,
    /// next start rank 1 and an empty cached list.
    /// </summary>
    private void ClearView()
    {
        currentIndex = -1;
        int len;
        if (itemList.Count!=0)
        {
            len = itemList.Count;
            for (int i = 0; i < len; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
            
        }

        itemList = new List<RankItem>();
        // Cleared first because Add below throws on a key that already exists.
        rm.listRankVo.Clear();
        for (int i = 0; i < 12; i++)
        {
            rc.version[i] = 0;
            listFirstNum[i] = 1;
            rm.listRankVo.Add(i, new List<RankData>());
        }
    }

    #region 某个标签点击

    private void ClickbtnClose(GameObject go)
    {
        CloseView();
    }

    private void ClickbtnArea(GameObject go)
    {
        RankAreaView.Instance.OpenView();
    }

    private void ClickbtnPerson(GameObject go)
    {
        btnStab1Lbl.text = Singleton<RankModel>.Instance.GetAreaName();
        btnStab2Lbl.text = TLanguage.GetContent(240100);
        btnStab3Lbl.text = TLanguage.GetContent(240101);
        ClickTab(RankType.Score);
    }

    private void ClickbtnFans(GameObject go)
    {
        btnStab1Lbl.text = TLanguage.GetContent(240102);
        btnStab2Lbl.text = TLanguage.GetContent(240103);
        btnStab3Lbl.text = TLanguage.GetContent(240104);
        ClickTab(RankType.Fans);
    }

    private void ClickbtnGuild(GameObject go)
    {
        btnStab1Lbl.text = TLanguage.GetContent(240672);
        btnStab2Lbl.text = TLanguage.GetContent(240673);
        ClickTab(RankType.Guild);
    }

    private void ClickbtnPopularity(GameObject go)
    {
        btnStab1Lbl.text = TLanguage.GetContent(240837);
        btnStab2Lbl.text = TLanguage.GetContent(240838);
        ClickTab(RankType.Popularity);
    }

    private void ClickTab(RankType idx)
    {
        // Guild and Popularity have two sub-tabs: the third is hidden and the background shrinks
        // by one row height, e.g. 85 less than its full height.
        if( idx == RankType.Guild || idx == RankType.Popularity)
        {
            rankSecBg.height = (int)(itemBgHeight - itemHeight);
            btnStab3.SetActive(false);
        }
        else
        {
            rankSecBg.height = (int)itemBgHeight;
            btnStab3.SetActive(true);
        }
  
        // Re-clicking the selected top tab skips repositioning and keeps the current sub-tab and
        // data. Otherwise the sub-tab panel moves under the clicked button: y = BtnPos.y −
        // BtnHeight × position − 90, where position is 0 for Score, 1 for Fans, 2 for Guild and 3
        // for any other tab.
        if (currentIndex != (int)idx)
        {
            //二级标签根据btn所处的位置进行改变
            if (idx == RankType.Score)
                goSecondTab.transform.localPosition = new Vector3(TabPos.x, BtnPos.y - BtnOffSet * 2, TabPos.z);
            else if (idx == RankType.Fans)
                goSecondTab.transform.localPosition = new Vector3(TabPos.x, BtnPos.y - BtnHeight - BtnOffSet * 2, TabPos.z);
            else if (idx == RankType.Guild)
                goSecondTab.transform.localPosition = new Vector3(TabPos.x, BtnPos.y - BtnHeight * 2 - BtnOffSet * 2, TabPos.z);
            else
                goSecondTab.transform.localPosition = new Vector3(TabPos.x, BtnPos.y - BtnHeight * 3 - BtnOffSet * 2, TabPos.z);

            goSecondTab.SetActive(true);
            SelectBtn((int)idx);
            // A newly chosen top tab always lands on its first sub-tab.
            SelectSecondBtn(0);
        }
        
    }

    #endregion

    /// <summary>
    /// All three sub-tab buttons share this handler and are told apart by the clicked object.
    /// </summary>
    private void Clickbtn(GameObject go)
    {
        if (go == btnStab1.gameObject)
        {
            SelectSecondBtn(0);
        }
        else if (go == btnStab2.gameObject)
        {
            SelectSecondBtn(1);
        }
        else if (go == btnStab3.gameObject)
        {
            SelectSecondBtn(2);
        }
    }

    //选中某个标签，某一时刻只有一个处于true，其余为false
    private void SelectBtn(int index)
    {
        // currentIndex is set here and read by SelectSecondBtn to build the slot key.
        currentIndex = index;
        for (int i = 0; i < listTwoStatusBtn.Count; i++)
        {
            listTwoStatusBtn[i].SetActive(i == index);
            listTwoStatusBtnBg[i].SetActive(!(i == index));
        }
    }

    //选中某个二级标签，加载数据
    private void SelectSecondBtn(int index)
    {
        // Slot key example: top tab 1 with sub-tab 2 gives 5; top tabs 0–3 cover keys 0–11.
        int IDIndex = currentIndex * 3 + index;
        currentSecIndex = IDIndex;
        // Column headers depend on the top tab and, for some, the sub-tab; an empty string blanks
        // that column title.
        if (currentIndex == 0 || currentIndex == -1)
        {
            LblTitle2.text = TLanguage.GetContent(240674);
            LblTitle3.text = TLanguage.GetContent(230302);
            LblTitle4.text = TLanguage.GetContent(230007);
        }
        else if (currentIndex == 1)
        {
            LblTitle2.text = TLanguage.GetContent(240674);
            if (index != 2)
            {
                LblTitle3.text = TLanguage.GetContent(240105);
                LblTitle4.text = TLanguage.GetContent(240106);
            }
            else
            {
                LblTitle3.text = TLanguage.GetContent(240106);
                LblTitle4.text = "";
            }
        }
        else if (currentIndex == 2)
        {
            LblTitle2.text = TLanguage.GetContent(240675);
            if (index == 0)
                LblTitle3.text = TLanguage.GetContent(240693);
            else
                LblTitle3.text = TLanguage.GetContent(240676);
            LblTitle4.text = "";
        }
        else
        {
            LblTitle2.text = TLanguage.GetContent(240674);
            if (index == 0)
                LblTitle3.text = TLanguage.GetContent(240839);
            else
                LblTitle3.text = TLanguage.GetContent(240840);
            LblTitle4.text = "";   
        }

        // The title image is shown only for top tab 3.
        NGUITools.SetActive(ImgTitle1, currentIndex == 3);
        // No cached rows and version 0 means the slot has never been loaded: set the start rank,
        // request the page, then advance the slot's next start by range_num, e.g. start 1 with
        // range_num 20 leaves 21. Rows arrive later through OnGetRankList.
        if (rm.listRankVo[IDIndex].Count == 0 && rc.version[IDIndex] == 0)
        {
            rc.first_num = listFirstNum[IDIndex];
            Singleton<RankModel>.Instance.GetRankList(IDIndex);
            listFirstNum[IDIndex] = (ushort)(rc.first_num + rc.range_num);
        }
        else
        {
            // Cached slot: redraw from RankModel without a request; the head and VIP-name lookups
            // reuse listHeadPid as OnGetRankList last filled it.
            UpdateMyRank(IDIndex);
            SetData(IDIndex);
            AssetManager.Instance.LoadHeadUrl(listHeadPid, UpdateHead);
            Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(listHeadPid);
        }
        for (int i = 0; i < listTwoStatusSecondBtn.Count; i++)
        {
            listTwoStatusSecondBtn[i].SetActive(i == index);
        }
        scrollView.UpdatePosition();
        
        // The area button appears only on slot 0, whose first sub-tab label is the area name.
        btnArea.SetActive(currentSecIndex == 0);
    }

    /// <summary>
    /// Reloads slot 0 from rank 1 when the view is open and loaded and the first top tab is
    /// selected; otherwise does nothing. Existing rows are hidden until the response redraws them.
    /// </summary>
    public void ResetAreaRank()
    {
        if (!isOpened || !isLoaded)
            return;

        if (currentIndex == 0)
        {
            scrollView.ResetPosition();
            if (itemList.Count != 0)
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    itemList[i].gameObject.SetActive(false);
                }
            }
            Singleton<RankControl>.Instance.first_num = 1;
            btnStab1Lbl.text = Singleton<RankModel>.Instance.GetAreaName();
            Singleton<RankModel>.Instance.GetRankList(0);
        }
    }

    public void OnGetRankList(List<RankData> list, int type)
    {
        if (!isOpened || !isLoaded)
            return;

        // Only ids from this batch, plus the player's own, get head and VIP-name lookups.
        listHeadPid.Clear();
        // Response type ids from 51 to 79 are shifted down by 45 onto slot keys, e.g. 51 becomes
        // 6; other values are used as given.
        if (type > 50 && type < 80)
            type -= 45;
      
        foreach (RankData item in list)
        {
            // Each slot keeps at most 100 rows; items past that are dropped and their ids are not
            // looked up.
            if (rm.listRankVo[type].Count < 100)
            {
                rm.listRankVo[type].Add(item);
                listHeadPid.Add(item.id);
            }
        }

        // The player's own id is always looked up so the own row gets a head and VIP name.
        if (!listHeadPid.Contains(World.pid))
            listHeadPid.Add(World.pid);

        // Overwrites the slot's next start with RankControl.first_num as it stands when the list
        // arrives.
        if (!listFirstNum.ContainsKey(type))
            listFirstNum.Add(type, rc.first_num);
        else
            listFirstNum[type] = rc.first_num;

        // Clearing dragTag lets the next drag past the threshold request another page.
        dragTag = false;
        // SetData redraws from the whole cached list for the slot, not only this batch.
        SetData(type);
        AssetManager.Instance.LoadHeadUrl(listHeadPid, UpdateHead);
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(listHeadPid);
    }

    public void OnGetRankMine(RankData info, int type)
    {
        if (!isOpened || !isLoaded)
            return;

        // Same 51–79 to slot-key shift as OnGetRankList.
        if (type > 50 && type < 80)
            type -= 45;

        rm.myRankVo[type] = info;
        UpdateMyRank(type);
    }

    /// <summary>
    /// Shows the slot's cached rows through the pool: rows beyond the pool are cloned from the
    /// hidden template and parented under the list, and pooled rows past the data count are hidden.
    /// Example: 30 rows cached and 50 pooled shows rows 0–29 and hides 30–49.
    /// </summary>
    private void SetData(int type)
    {
        List<RankData> datas = rm.listRankVo[type];

        int count = datas.Count;
        int i = 0;
        for (; i < count; i++)
        {
            RankItem item;
            if (i >= itemList.Count)
            {
                GameObject go = GameObject.Instantiate(itemClone) as GameObject;
                go.SetActive(true);
                go.transform.parent = itemParent;
                // Rows stack downward one itemHeight apart. Example: i = 3 is placed at y =
                // itemStartY - 255.
                go.transform.localPosition = new Vector3(itemStartX, itemStartY - itemHeight * i, 0);
                go.transform.localScale = Vector3.one;
                item = go.AddComponent<RankItem>();

                itemList.Add(item);
            }

            item = itemList[i];
            item.SetRank(datas[i].rank);
            item.SetData(datas[i], type);
            item.SetActive(true);
        }

        i = count;
        for (; i < itemList.Count; i++)
        {
            itemList[i].SetActive(false);
        }
    }

    /// <summary>
    /// Rank 0 means the player has no entry: the own row is hidden and the clip region grows by one
    /// row downward, e.g. with itemHeight 85 the centre y drops by 42.5 and the height grows by 85,
    /// so the list fills the freed space. A non-zero rank restores the prefab region and shows the
    /// own row.
    /// </summary>
    private void UpdateMyRank(int type)
    {
        RankData info = rm.myRankVo[type];
        
        if (info.rank == 0)
        {
            scrollView.panel.baseClipRegion = new Vector4(0, scrollViewBg.y - itemHeight / 2.0f, scrollViewBg.z, scrollViewBg.w + itemHeight);
            myRankItem.SetActive(false);
        }
        else
        {
            scrollView.panel.baseClipRegion = new Vector4(0, scrollViewBg.y, scrollViewBg.z, scrollViewBg.w);
            myRankItem.SetRank(info.rank);
            myRankItem.SetData(info, type);
            myRankItem.SetActive(true);
        }
    }

    // 查询所有用户 把旧的头像删除,换成新的头像
    private void UpdateHead(Dictionary<ulong, string> headUrlDic)
    {
        // Callbacks that arrive after the view closes are ignored.
        if (!isOpened || !isLoaded)
            return;

        //删除旧的
        foreach (string fileName in myheads.Values)
        {
            // Callbacks for the previous set are removed before myheads is replaced, so each set
            // is released once.
            string headFileName = fileName;
            AssetManager.Instance.RemoveHeadCallback(headFileName);
        }

        myheads = headUrlDic;
        foreach (var item in itemList)
        {
            //如果该层级玩家在查询中
            if (headUrlDic.ContainsKey(item.rankData.id))
            {
                string headFilename = headUrlDic[item.rankData.id];
                // The player's own row uses the head URL from PersonCenterModule rather than the
                // looked-up one.
                if (item.rankData.id == World.pid)
                {
                    headFilename = Singleton<PersonCenterModule>.Instance.myPcData.headUrl;
                }
                item.SetHead(headFilename);
            }
        }
        // The own row always gets the player's PersonCenterModule head, even while hidden.
        myRankItem.SetHead(Singleton<PersonCenterModule>.Instance.myPcData.headUrl);
    }

    /// <summary>
    /// Runs on Receive_VIP_Name; each row and the own row re-read their displayed name.
    /// </summary>
    private void UpdateVIPName()
    {
        foreach (var item in itemList)
        {
            item.SetName();
        }
        myRankItem.SetName();
    }

    /// <summary>
    /// Only rows showing the given player are refreshed; rows with no data yet are skipped.
    /// </summary>
    private void onUpdateFollow(ulong pid)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            if(itemList[i].rankData != null && itemList[i].rankData.id == pid)
                itemList[i].UpdateFollow();
        }
    }
}
