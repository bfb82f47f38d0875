/*
 * Lists family members in a scrolling view with sortable column headers and a popup of options for
 * each member. Rows are FamilyMemberItem objects cloned from a hidden template and reused.
 * UpdateView binds the first itemCount members of a list, writes that list back to
 * FamilyModel.memberList, and requests head URLs and VIP names for the pids shown. Header clicks
 * go through SortItemList, which either re-sorts or reverses, tracked by tagSort, tagNum,
 * listSortTag and isUpdated; dragging past the end adds another page. UpdateItem and UpdateMyItem
 * apply position changes, and SetExtend builds popup buttons that send position requests.
 */
using System.Collections.Generic;
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

//家族
public class FamilyMemberView : BaseView<FamilyMemberView>
{
    /// <summary>
    /// Set when member data changes while the view is open, so the next click on the current column
    /// sorts fully instead of only reversing.
    /// </summary>
    private bool isUpdated = false;

    /// <summary>
    /// Row height and gap together give a 64-unit row step, which is used in the scroll threshold
    /// and the popup layout.
    /// </summary>
    private int itemHeight = 50;//距离开始位置
    private int itemInterval = 14;//间隔

    /// <summary>
    /// Page size: itemCount starts here and grows by this much each time a drag reaches the end.
    /// </summary>
    private int itemCountDef = 20;//需要加载的数量
    private int itemCount = 20;//需要加载的数量
    /// <summary>
    /// Set once a drag end has triggered a load, so a later drag end past the same threshold does
    /// not load again. UpdateView clears it, and so does a drag that ends short.
    /// </summary>
    private bool dragTag = false;//是否加载

    /// <summary>
    /// Used as a multiplier on every sort comparison and negated after each sort, so clicks
    /// alternate direction.
    /// </summary>
    private int tagSort = (int)Tag.down;
    /// <summary>
    /// Index of the column sorted last; 4 is the status column in listTitleBtn order.
    /// </summary>
    private int tagNum = 4;

    /// <summary>
    /// One flag per column, true once that column has been sorted since the view opened.
    /// </summary>
    private List<bool> listSortTag = new List<bool>();//排序标识

    private List<Button> listTitleBtn = new List<Button>();//按钮
    private List<UISprite> listTitleTag = new List<UISprite>();//按钮

    private List<Button> listExtendBtn = new List<Button>();//查看更多的按钮

    /// <summary>
    /// Pids whose head URLs and VIP names are requested after each UpdateView.
    /// </summary>
    private List<ulong> listPid = new List<ulong>();//pid

    private List<FamilyMemberItem> itemList = new List<FamilyMemberItem>();//Item信息

    /// <summary>
    /// Local position of the panel after it is placed at the clicked point; the popup offset is
    /// built from it.
    /// </summary>
    private Vector2 ExtendPos;

    #region FamilyMemberInfo

    public override string prefabName { get { return "FamilyMemberView"; } }
    public override bool isFullUI { get { return false; } }//是否是全屏界面
    public override bool isNeedShowBg { get { return false; } }//是否需要显示灰色背景
    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override ViewLayer layerType { get { return ViewLayer.UI2; } }

    private GameObject itemClone;
    private UILabel memberInfo;
    #endregion

    #region 标题按钮
    private Button btnPlayer;
    private Button btnGrade;
    private Button btnJob;
    private Button btnContribution;
    private Button btnStatus;
    #endregion

    public UIPanel ExtendPanel;
    private Button ExtendBg;
    private FamilyMemberItem curItem;//当前点击成员信息
    private Button tempBtn;
    private Button btnTemplate;
    private UIScrollView scrollView;
    /// <summary>
    /// Shared swap slot for the sort methods and for moving the local player to the front.
    /// </summary>
    private FamilyPlayerData temp;
    protected override void Init()
    {
        itemClone = FindTransform("MemberItem").gameObject;
        memberInfo = this.FindComponent<UILabel>("LblMember");
        btnPlayer = this.FindComponent<Button>("TabPlayer");
        btnGrade = this.FindComponent<Button>("TabGrade");
        btnJob = this.FindComponent<Button>("TabJob");
        btnContribution = this.FindComponent<Button>("TabContribution");
        btnStatus = this.FindComponent<Button>("TabStatus");
        scrollView = this.FindComponent<UIScrollView>("MemberList");
        ExtendPanel = this.FindComponent<UIPanel>("ExtendPanel");
        ExtendBg = this.FindComponent<Button>("ExtendBg");

        btnTemplate = this.FindComponent<Button>("BtnTemplate");

        ExtendBg.onClick = this.OnCloseExtendPanel;
        // The end of a drag drives the paging check in DragFinished.
        scrollView.onDragFinished = DragFinished;
        scrollView.ResetPosition();

        InitTitleBtns();
        // The template row stays hidden; visible rows are clones of it.
        itemClone.SetActive(false);

        // Removed again in Destory.
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, this.UpdateVIPName);
    }

    #region 重载父类方法
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Opening resets the sort state and sets every column flag to false, so the first click on
        // any column sorts fully.
        tagSort = (int)Tag.down;
        itemCount = itemCountDef;
        tagNum = 4;
        for (int i = 0; i < listTitleBtn.Count; i++)
        {
            listSortTag[i] = false;
            NGUITools.SetActive(listTitleBtn[i].background, true);
            NGUITools.SetActive(listTitleBtn[i].highLight, false);
        }
    }
    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();

        // Rows are hidden, not destroyed, and reused on the next open; listPid is emptied.
        ClearView();
        scrollView.ResetPosition();
    }
    public override void Destory()
    {
        base.Destory();

        listSortTag.Clear();
        listTitleBtn.Clear();
        listTitleTag.Clear();
        listExtendBtn.Clear();
        listExtendBtn.Clear();
        listPid.Clear();
        itemList.Clear();

        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, this.UpdateVIPName);
    }
    #endregion

    private void InitTitleBtns()
    {
        listTitleBtn.Add(btnPlayer);
        listTitleBtn.Add(btnGrade);
        listTitleBtn.Add(btnJob);
        listTitleBtn.Add(btnContribution);
        listTitleBtn.Add(btnStatus);

        for (int i = 0; i < listTitleBtn.Count; i++)
        {
            listSortTag.Add(false);
            // Sort arrows are found as TagSort1..TagSort5, in the same order as the buttons.
            listTitleTag.Add(this.FindComponent<UISprite>(string.Format("TagSort{0}", i + 1)));
            listTitleBtn[i].onClick = this.OnClickTitleBtns;
        }
    }

    /// <summary>
    /// 拖动复制Item
    /// </summary>
    private void DragFinished()
    {
        // count is the number of rows currently shown, at most itemCount.
        int count = Singleton<FamilyModel>.Instance.memberList.Count > itemCount ? itemCount : Singleton<FamilyModel>.Instance.memberList.Count;
        // Example: with 20 rows shown the threshold is 64 * 20 - 500 = 780. A drag that ends with
        // the panel above 780 adds 20 more rows through UpdateView with isUpdate false.
        if (scrollView.panel.transform.localPosition.y > (itemHeight + itemInterval) * count - itemHeight * 10 &&
            !dragTag)
        {
            dragTag = true;
            if (itemCount < Singleton<FamilyModel>.Instance.memberList.Count)
            {
                itemCount += itemCountDef;
                UpdateView(Singleton<FamilyModel>.Instance.memberList, false);
            }
        }
        else
        {
            dragTag = false;
        }
    }

    /// <summary>
    /// 修改职位
    /// </summary>
    public void UpdateItem(ulong pid, byte pos)
    {
        // Does nothing while the view is closed or not loaded, and in that case the model is not
        // updated here either.
        if (!isOpened || !isLoaded)
            return;

        // 下次打开重置排序
        isUpdated = true;

        // Position.Not_Family removes the member from the list and the view.
        if (pos == (int)Position.Not_Family)//删除成员
        {
            DeleteMember(pid);
        }
        else//修改成员职位
        {
            UpdateJob(pid, pos);
            // Only the first visible row with this pid is updated.
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i].playerInfo.pid == pid && itemList[i].transform.gameObject.activeSelf)
                {
                    itemList[i].SetJob(pos);
                    return;
                }
            }
        }
    }

    public void UpdateMyItem()
    {
        if (!isOpened || !isLoaded)
            return;

        isUpdated = true;

        byte pos = (byte)Singleton<FamilyModel>.Instance.myFamilyInfo.position;
        // A player in the LargeWarden position also asks FamilyControl for the whole member list
        // again.
        if (pos == (int)Position.LargeWarden)//族长去请求成员列表数据
        {
            Singleton<FamilyControl>.Instance.GetMemberList();
        }

        // Only a shown row holding the local player is updated; the model is updated regardless.
        FamilyMemberItem item = null;
        foreach (FamilyMemberItem i in itemList)
        {
            if (i.playerInfo.pid == World.pid && i.transform.gameObject.activeSelf)
            {
                item = i;
                break;
            }
        }

        UpdateJob(World.pid, pos);
        if (item != null)
            item.SetJob(pos);
    }

    /// <summary>
    /// 职位修改
    /// </summary>
    /// <param name="pid"></param>
    /// <param name="pos"></param>
    public void UpdateJob(ulong pid, byte pos)
    {
        List<FamilyPlayerData> list = Singleton<FamilyModel>.Instance.memberList;
        // Changes only the first matching member; an unknown pid leaves the list unchanged. The
        // same list object is then assigned back to the model.
        foreach (FamilyPlayerData i in list)
        {
            if (i.pid == pid)
            {
                i.job = pos;
                break;
            }
        }
        Singleton<FamilyModel>.Instance.memberList = list;
    }

    /// <summary>
    /// 点击排序Items
    /// </summary>
    public void SortItemList(int index, bool isInit = false)
    {
        List<FamilyPlayerData> list = Singleton<FamilyModel>.Instance.memberList;
        if (list == null)
            return;

        if (list.Count == 0)
            return;

        itemCount = itemCountDef;
        // A repeated click on the column sorted last, with no data change since, only reverses the
        // list. Any other case sorts fully.
        if (listSortTag[index] && tagNum == index && !isUpdated)//正反顺序倒叙
        {
            list.Reverse();
        }
        else
        {
            // Switching columns starts the new column with tagSort 1. That sorts name, grade,
            // contribution and status descending and position ascending.
            if (tagNum != index)
            {
                tagSort = 1;
                tagNum = index;
            }

            switch (index)
            {
                case 0:
                    list = SortItemByName(list);
                    break;
                case 1:
                    list = SortItemByGrade(list);
                    break;
                case 2:
                    list = SortItemByPos(list);
                    break;
                case 3:
                    list = SortItemByContribution(list);
                    break;
                case 4:
                    list = SortItemByStatus(list, isInit);
                    break;
                default:
                    break;
            }

            isUpdated = false;
        }
        // tagSort is negated after either branch. As a result, SelectTitleBtn turns the arrow 180
        // degrees after the first sort of a column and back after a reversal.
        tagSort = -tagSort;//下次的标识必须为反

        // The sorted list replaces the model list inside UpdateView, and every shown row is
        // rebound.
        UpdateView(list, true);
        SelectTitleBtn(index);
        listSortTag[index] = true;
        scrollView.ResetPosition();
    }

    /// <summary>
    /// 按照名字排序
    /// </summary>
    private List<FamilyPlayerData> SortItemByName(List<FamilyPlayerData> list)
    {
        // Exchange sort: each outer pass brings the best remaining element to position i, using
        // O(n²) comparisons, and equal keys may change order. Multiplying the comparison by
        // tagSort flips the direction. The list is sorted in place and the same object is
        // returned.
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i + 1; j < list.Count; j++)
            {
                if (list[j].name.CompareTo(list[i].name) * tagSort > 0)
                {
                    temp = list[j];
                    list[j] = list[i];
                    list[i] = temp;
                }
            }
        }

        return list;
    }

    /// <summary>
    /// 按照等级排序
    /// </summary>
    private List<FamilyPlayerData> SortItemByGrade(List<FamilyPlayerData> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i + 1; j < list.Count; j++)
            {
                // With tagSort 1 a higher allStar moves forward, so stars 3, 9, 5 become 9, 5, 3.
                if (list[j].allStar * tagSort > list[i].allStar * tagSort)
                {
                    temp = list[j];
                    list[j] = list[i];
                    list[i] = temp;
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 按照职位排序
    /// </summary>
    private List<FamilyPlayerData> SortItemByPos(List<FamilyPlayerData> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i + 1; j < list.Count; j++)
            {
                // The test is the reverse of the other columns, so with tagSort 1 lower job values
                // come first.
                if (list[j].job * tagSort < list[i].job * tagSort)
                {
                    temp = list[j];
                    list[j] = list[i];
                    list[i] = temp;
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 按照贡献度排序
    /// </summary>
    private List<FamilyPlayerData> SortItemByContribution(List<FamilyPlayerData> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i + 1; j < list.Count; j++)
            {
                if (list[j].weekContribution * tagSort > list[i].weekContribution * tagSort)
                {
                    temp = list[j];
                    list[j] = list[i];
                    list[i] = temp;
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 按照状态排序
    /// </summary>
    private List<FamilyPlayerData> SortItemByStatus(List<FamilyPlayerData> list, bool isInit = false)
    {
        int myIndex = 0;
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i + 1; j < list.Count; j++)
            {
                if (list[j].status * tagSort > list[i].status * tagSort)
                {
                    temp = list[j];
                    list[j] = list[i];
                    list[i] = temp;
                }
            }

            // Position i is final once its inner loop ends, so the index found here is the local
            // player's sorted index. If the player is absent, myIndex stays 0.
            if (list[i].pid == World.pid)//查找自己
                myIndex = i;
        }

        // On the initial sort the local player moves to the front and earlier entries shift down
        // one: with myIndex 3, entries 0..2 move to 1..3. With myIndex 0 nothing moves.
        if (isInit)
        {
            isUpdated = true;//瑟瑟发抖，将list的引用和itemList的引用解绑，以后一直更新
            temp = list[myIndex];
            for (int i = myIndex; i > 0; i--)//将自己放到首位
            {
                list[i] = list[i - 1];
            }
            list[0] = temp;
        }
        return list;
    }

    /// <summary>
    /// 删除成员
    /// </summary>
    /// <param name="pid"></param>
    private void DeleteMember(ulong pid)
    {
        List<FamilyPlayerData> list = Singleton<FamilyModel>.Instance.memberList;
        // The break is required, because removing from the list while foreach continues would
        // throw on the next step. Only the first match is removed.
        foreach (FamilyPlayerData i in list)
        {
            if (i.pid == pid)
            {
                list.Remove(i);
                break;
            }
        }
        // isUpdate true rebinds every shown row, since the entries after the removed one shift up.
        UpdateView(list, true);
    }

    /// <summary>
    /// 修改view
    /// </summary>
    public void UpdateView(List<FamilyPlayerData> list, bool isUpdate = true)
    {
        if (!isOpened || !isLoaded)
            return;

        // Clearing dragTag lets the next drag end trigger another page.
        dragTag = false;
        Singleton<FamilyModel>.Instance.memberList = list;

        FamilyMemberItem member;
        // Only the first itemCount entries get rows: 45 members with itemCount 40 show 40.
        int count = list.Count > itemCount ? itemCount : list.Count;
        OutLog.Debug(null, count + " Count Num");
        for (int i = 0; i < count; i++)
        {
            // Existing rows are rebound only when isUpdate is true or when they belong to the
            // newest page. With isUpdate false and itemCount 40, rows 20..39 refresh and rows
            // 0..19 keep their data.
            if (i < itemList.Count)
            {
                // 改过的时候才更新有数据的item
                if (isUpdate || (i >= (itemCount - itemCountDef)))
                {
                    member = itemList[i];
                    member.SetItem(list[i]);
                    if (!listPid.Contains(list[i].pid))
                        listPid.Add(list[i].pid);
                }
            }
            else
            {
                if (i >= list.Count)
                {
                    break;
                }

                // Rows missing from itemList are created from the template and kept for reuse.
                member = new FamilyMemberItem(itemClone);
                itemList.Add(member);
                // listPid collects pids as rows are filled. It may also keep pids of members no
                // longer shown. It is cleared on close.
                listPid.Add(list[i].pid);
                member.SetItem(list[i]);
            }
        }

        // Rows at count and beyond are hidden, so the active rows always form a prefix of
        // itemList. Shown rows are placed by their index.
        for (int i = 0; i < itemList.Count; i++)
        {
            if (i >= count)
            {
                itemList[i].SetActive(false);
            }
            else
            {
                itemList[i].SetActive(true);
                itemList[i].SetPos(i);
            }
        }

        // The header text receives the online count, the member count and the member limit as
        // format arguments.
        memberInfo.text = string.Format(TLanguage.GetContent(240371), Singleton<FamilyModel>.Instance.GetOnlinePlayerNum(), list.Count, Singleton<FamilyModel>.Instance.GetFamilyMembersLimit());

        // Head URLs are delivered to UpdateHead through the callback.
        AssetManager.Instance.LoadHeadUrl(listPid, UpdateHead);
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(listPid);
    }

    /// <summary>
    /// 加载头像
    /// </summary>
    /// <param name="headUrlDic"></param>
    private void UpdateHead(Dictionary<ulong, string> headUrlDic)
    {
        if (!isOpened || !isLoaded)
            return;

        string url;
        foreach (FamilyMemberItem item in itemList)
        {
            // Returning at the first hidden row is enough, because UpdateView keeps the active
            // rows as a prefix of itemList.
            if (!item.transform.gameObject.activeSelf)
                return;

            url = "";
            if (headUrlDic.ContainsKey(item.playerInfo.pid))
            {
                url = headUrlDic[item.playerInfo.pid];
            }
            // The local player's row takes the head URL from the player's own profile data,
            // overriding the dictionary. Rows with no entry get an empty URL.
            if (item.playerInfo.pid == World.pid)
            {
                url = Singleton<PersonCenterModule>.Instance.myPcData.headUrl;
            }

            item.SetHead(url);
        }
    }

    private void UpdateVIPName()
    {
        // Every row is asked, hidden ones included.
        foreach (FamilyMemberItem item in itemList)
        {
            item.SetName();
        }
    }

    /// <summary>
    /// 按钮被点亮
    /// </summary>
    private void SelectTitleBtn(int index)
    {
        for (int i = 0; i < listTitleBtn.Count; i++)
        {
            if (i == index)
            {
                NGUITools.SetActive(listTitleTag[i], true);
                // A negative tagSort turns the arrow 180 degrees.
                if(tagSort < 0)listTitleTag[i].transform.localRotation = Quaternion.Euler(0, 0, 180);
                else listTitleTag[i].transform.localRotation = Quaternion.Euler(0, 0, 0);
                NGUITools.SetActive(listTitleBtn[i].background, false);
                NGUITools.SetActive(listTitleBtn[i].highLight, true);
            }
            else
            {
                NGUITools.SetActive(listTitleTag[i], false);
                NGUITools.SetActive(listTitleBtn[i].background, true);
                NGUITools.SetActive(listTitleBtn[i].highLight, false);
            }
        }
    }

    /// <summary>
    /// 清空视图
    /// </summary>
    private void ClearView()
    {
        dragTag = false;
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].SetActive(false);
        }
        listPid.Clear();
    }

    #region ExtendPanel
    /// <summary>
    /// 查看更多界面
    /// </summary>
    public void SetExtend(FamilyMemberItem item, List<int> listBtn, FamilyPlayerData data, Vector2 goPos)
    {
        // Buttons from the previous popup are destroyed before new ones are built.
        ClearExtendBtns();
        curItem = item;
        NGUITools.SetActive(ExtendPanel, true);
        // goPos is a world position with z set to 0. The panel is then shifted locally by 2 * 50 +
        // 10 = 110 to the left and 14 * 2 = 28 down.
        ExtendPanel.transform.position = new Vector3(goPos.x, goPos.y);
        ExtendPos = ExtendPanel.transform.localPosition;

        ExtendPanel.transform.localPosition = new Vector2(ExtendPos.x - 2 * itemHeight - 10, ExtendPos.y - itemInterval * 2);
        SetBtn(btnTemplate, listBtn, data);
        float x = btnTemplate.transform.localPosition.x;
        float y = btnTemplate.transform.localPosition.y;
        int jumpDistance = itemHeight + itemInterval;
        // Buttons stack downward one 64-unit step apart, starting half a step above the template:
        // three buttons sit at offsets +32, -32 and -96.
        for (int i = 0; i < listExtendBtn.Count; i++)
        {
            listExtendBtn[i].transform.localPosition = new Vector2(x, y - jumpDistance * (i - 0.5f));
        }
        // Background height is count * 64 and its y uses integer math: three buttons give height
        // 192 and y 64 * (2 - 3) / 2 = -32.
        ExtendBg.GetComponent<UIWidget>().height = listExtendBtn.Count * jumpDistance;
        ExtendBg.transform.localPosition = new Vector3(0, jumpDistance * (2 - listExtendBtn.Count) / 2);
        // If the last button ends below the bottom of the screen, the panel's world y is set to
        // -0.1. listBtn must hold at least one entry, because the last button is read here.
        if (World.cameraUI2.WorldToScreenPoint(listExtendBtn[listExtendBtn.Count - 1].transform.position).y < 0)
            ExtendPanel.transform.position = new Vector2(ExtendPanel.transform.position.x, -0.1f);
    }

    /// <summary>
    /// 设置按钮
    /// </summary>
    private void SetBtn(Button template, List<int> listBtn, FamilyPlayerData data)
    {
        for (int i = 0; i < listBtn.Count; i++)
        {
            // Each option clones the template. Each clone is parented to ExtendPanel, given a
            // scale of one and switched on explicitly, because the template is hidden after the
            // first call.
            tempBtn = GameObject.Instantiate(template);
            tempBtn.FindChild("Label").GetComponent<UILabel>().text = GetExtendText(listBtn[i]);
            GetExtendTouchEvent(tempBtn, listBtn[i], data);
            // The leave option gets its own background sprite.
            if (listBtn[i] == (int)ExtendOptions.Leave)//退出家族按钮
                tempBtn.FindChild("background").GetComponent<UISprite>().spriteName = "button-tuichujiazu";
            tempBtn.transform.parent = ExtendPanel.transform;
            tempBtn.transform.localScale = Vector3.one;

            tempBtn.SetActive(true);
            listExtendBtn.Add(tempBtn);
        }
        template.SetActive(false);
    }

    /// <summary>
    /// 得到名称
    /// </summary>
    private string GetExtendText(int index)
    {
        // Options not listed here get an empty label.
        switch (index)
        {
            case (int)ExtendOptions.Fire:
                return TLanguage.GetContent(240372);
            case (int)ExtendOptions.AppointAmbassador:
                return TLanguage.GetContent(240373);
            case (int)ExtendOptions.AppointMember:
                return TLanguage.GetContent(240374);
            case (int)ExtendOptions.Abdicate:
                return TLanguage.GetContent(240375);
            case (int)ExtendOptions.Cancel:
                return TLanguage.GetContent(240376);
            case (int)ExtendOptions.ChargeFamily:
                return TLanguage.GetContent(240377);
            case (int)ExtendOptions.Leave:
                return TLanguage.GetContent(240378);
            case (int)ExtendOptions.SendMsg:
                return TLanguage.GetContent(240379);
        }
        return "";
    }

    /// <summary>
    /// 得到事件
    /// </summary>
    private void GetExtendTouchEvent(Button btn, int index, FamilyPlayerData data)
    {
        switch (index)
        {
            case (int)ExtendOptions.Fire:
                // Asks for confirmation first, then requests Position.Not_Family for the member.
                btn.onClick = (go) =>
                {
                    Singleton<ConfirmView>.Instance.ShowSureCancel(string.Format(TLanguage.GetContent(240380), data.name),
                        ConfirmBtnType.Sure, () =>
                        {
                            ChangeFamilyPosition(data.pid, (byte)Position.Not_Family);
                        }, ConfirmBtnType.Cancel);
                };
                break;
            case (int)ExtendOptions.AppointAmbassador:
            case (int)ExtendOptions.AppointMember:
            case (int)ExtendOptions.Abdicate:
                btn.onClick = (go) =>
                {
                    // For these three options the option value itself is sent as the new position
                    // byte.
                    ChangeFamilyPosition(data.pid, index);
                };
                break;
            case (int)ExtendOptions.Cancel://撤销任命
            case (int)ExtendOptions.ChargeFamily:
                btn.onClick = (go) =>
                {
                    // Both options request Position.Member for the member.
                    ChangeFamilyPosition(data.pid, (int)Position.Member);
                };
                break;
            case (int)ExtendOptions.Leave://退出家族
                btn.onClick = (go) =>
                {
                    Singleton<ConfirmView>.Instance.ShowSureCancel(string.Format(TLanguage.GetContent(240381), data.name),
                        ConfirmBtnType.Sure, () =>
                        {
                            ChangeFamilyPosition(data.pid, (int)Position.Not_Family);
                        }, ConfirmBtnType.Cancel);
                };
                break;
            case (int)ExtendOptions.SendMsg:
                btn.onClick = (go) =>
                {
                    // Opens a private chat with the member.
                    Singleton<ChatModel>.Instance.OpenChatPmView(data.pid);
                };
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 修改职位
    /// </summary>
    /// <param name="index"></param>
    private void ChangeFamilyPosition(ulong pid, int index)
    {
        // The popup is hidden before the position request is sent.
        NGUITools.SetActive(ExtendPanel, false);
        Singleton<FamilyControl>.Instance.ChangeFamilyPosition(pid, (byte)index);
    }

    /// <summary>
    /// 清空Btn
    /// </summary>
    private void ClearExtendBtns()
    {
        foreach (Button i in listExtendBtn)
            GameObject.Destroy(i.gameObject);
        // A new list replaces the old one once its buttons are destroyed.
        listExtendBtn = new List<Button>();
    }

    private void OnClickTitleBtns(GameObject go)
    {
        // Falls back to column 0 if the sender matches no title button.
        int index = 0;
        for (int i = 0; i < listTitleBtn.Count; i++)
        {
            if (go == listTitleBtn[i].gameObject)
            {
                index = i;
                break;
            }
        }

        SortItemList(index);
    }

    private void OnCloseExtendPanel(GameObject go)
    {
        if (ExtendPanel.isActiveAndEnabled)
            NGUITools.SetActive(ExtendPanel, false);
    }
    #endregion
}
