/*
 * Drives the family screen. Init binds every widget, sets localized labels and subscribes to the
 * apply-mark and VIP-name events, and Destory removes those subscriptions. Each time the view
 * opens it resets to the Main tab, and SwitchTabView shows this panel's own content only for Main,
 * opening or closing the separate member, notice and focus views for the other tabs. Data is
 * requested through FamilyControl and read from FamilyModel.familyData. The public Update* methods
 * fill the panels from the lists passed to them and ignore calls while the view is not open and
 * loaded. Actions branch on whether the shown family is the player's own and whether the player
 * leads it.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;

public partial class FamilyMainView
{
	/// <summary>
	/// Runs once to bind the prefab. Most buttons get their handler with =, which replaces any
	/// earlier delegate, while BtnClose uses +=. Both event listeners added at the end must stay
	/// paired with the removals in Destory.
	/// </summary>
	protected override void Init()
    {                                        
        FindComponent<Button>("BtnClose").onClick += ClickbtnClose;
        m_goFMView = FindTransform("GoFMView").gameObject;  
        m_tblTab = FindComponent<TwoStatusTabBtnList>("GoFMTab");
        m_btnMain = FindComponent<Button>("BtnMain");
        m_btnMain.onClick = OnClickMain;
        m_btnMain.label.text = TLanguage.GetContent(240191);

        m_btnMember = FindComponent<Button>("BtnMembers");
        m_btnMember.onClick = OnClickMember;
        m_btnMember.label.text = TLanguage.GetContent(240302);

        m_btnNotice = FindComponent<Button>("BtnNotice");
        m_btnNotice.onClick = OnClickNotice;
        m_btnNotice.label.text = TLanguage.GetContent(240303);

        m_btnFocusTab = FindComponent<Button>("BtnFocusTab");
        m_btnFocusTab.onClick = ClickbtnFocusTab;
        m_btnFocusTab.label.text = TLanguage.GetContent(240142);  //关注

        m_goNoticeMark = FindTransform("ImgNoticeMark").gameObject;  

        m_lblFName = FindComponent<UILabel>("LblName");
        m_lblFId = FindComponent<UILabel>("LblId");
        m_spFlag = FindComponent<UISprite>("ImgFlag");

        m_lblFamilyDesc = FindComponent<UILabel>("LblFamilyDesc");
        m_inputFamilyDesc = FindComponent<UIInput>("inputDesc");
        // Pressing submit in the description input goes to onSubmit, which only sends the edit for
        // the leader of the player's own family.
        EventDelegate.Add(m_inputFamilyDesc.onSubmit, onSubmit);

        m_btnFlag = FindComponent<Button>("GoFlag");
        m_btnFlag.onClick = OnClickFlag;

        m_btnSearch = FindComponent<Button>("BtnSearch");
        m_btnSearch.onClick = OnClickSearch;
        m_btnSearch.label.text = TLanguage.GetContent(240304); //搜索 

        m_btnEditName = FindComponent<Button>("BtnEditName");
        m_btnEditName.onClick = OnClickEditName;

        m_spLevel = FindComponent<UISprite>("ImgLevelIcon");
        m_lblAllCup = FindComponent<UILabel>("LblCupNum");
        m_lblRank = FindComponent<UILabel>("LblRank");
        m_lblCurCup = FindComponent<UILabel>("LblCurCup");
        m_lblMember = FindComponent<UILabel>("LblMember");
        m_lblFans = FindComponent<UILabel>("LblFans");

        m_lblOMember = FindComponent<UILabel>("LblOMember");
        m_lblOFans = FindComponent<UILabel>("LblOFans");

        m_goMyFamily = FindTransform("GoMyFamily").gameObject;  
        m_goOtherFamily = FindTransform("GoOtherFamily").gameObject;  

        m_btnLevel = FindComponent<Button>("GoLevel");
        m_btnLevel.onClick = ClickLevel;

        m_btnMembers = FindComponent<Button>("GoMember");
        m_btnMembers.onClick = OnClickMembers;

        m_btnCup = FindComponent<Button>("GoCup");
        m_btnCup.onClick = ClickCup;

        m_btnFans = FindComponent<Button>("GoFans");
        m_btnFans.onClick = ClickFansList;

        m_btnFamilyWar = FindComponent<Button>("BtnFamilyWar");
        m_btnFamilyWar.onClick = ClickbtnFamilyWar;
        m_btnFamilyWar.label.text = TLanguage.GetContent(240979); //家族战

        m_btnQc = FindComponent<Button>("BtnQc");
        m_btnQc.onClick = ClickbtnQc;
        m_btnQc.label.text = TLanguage.GetContent(240305); //趣聊

        m_btnInvite = FindComponent<Button>("BtnInvite");
        m_btnInvite.onClick = ClickbtnInvite;
        m_btnInvite.label.text = TLanguage.GetContent(240306); //邀请

        m_btnQuit = FindComponent<Button>("BtnExit");
        m_btnQuit.onClick = ClickbtnExit;
        m_btnQuit.label.text = TLanguage.GetContent(240307); //退家族

        m_btnFocus = FindComponent<Button>("BtnFocus");
        m_btnFocus.onClick = ClickbtnFocus;
        m_btnFocus.label.text = TLanguage.GetContent(240142); //关注

        m_btnApply = FindComponent<Button>("BtnApply");
        m_btnApply.onClick = ClickbtnApply;
        m_btnApply.label.text = TLanguage.GetContent(240308); //申请

        // Attaches a FamilyMemberHead to GoMemberHead0 through GoMemberHead4, so list position n
        // matches slot n.
        for(int n = 0; n < MAX_MEMBERS; n++)
        {
            FamilyMemberHead memberHead = FindTransform("GoMemberHead" + n).gameObject.AddComponent<FamilyMemberHead>();
            listMemberHead.Add(memberHead);
        }

        m_goInviteView = FindTransform("GoInviteList").gameObject;  

        m_btnCloseInvite = FindComponent<Button>("BtnCloseInvite");
        m_btnCloseInvite.onClick = OnClickCloseInvite;
        m_btnCloseInvite.label.text = TLanguage.GetContent(240044);

        m_btnInviteAll = FindComponent<Button>("BtnInviteAll");
        m_btnInviteAll.onClick = OnClickInviteAll;
        m_btnInviteAll.label.text = TLanguage.GetContent(240356);

        itemInviteParent = FindTransform("InviteListRoot");
        scrollViewInvite = FindComponent<UIScrollView>("InviteList");
        itemInviteClone = FindTransform("InviteItem").gameObject;
        // Keeps the template hidden so that only the copies ItemListView makes are seen.
        itemInviteClone.SetActive(false);
        m_goInviteEmpty = FindTransform("GoInviteEmpty").gameObject;  
        itemInviteList = new ItemListView<FamilyPlayerData, FamilyInviteItem>(itemInviteClone, scrollViewInvite, 0, -80, itemInviteParent);

        m_goFansListView = FindTransform("GoFansList").gameObject;  

        m_btnCloseFans = FindComponent<Button>("BtnCloseFans");
        m_btnCloseFans.onClick = OnClickCloseFans;
        m_btnCloseFans.label.text = TLanguage.GetContent(240044);

        itemFansParent = FindTransform("FansListRoot");
        scrollViewFans = FindComponent<UIScrollView>("FansList");
        // Hooks paging: DragFinished asks for more fans when the list is dragged to its end.
        scrollViewFans.onDragFinished=DragFinished;
        itemFansClone = FindTransform("FansItem").gameObject;
        itemFansClone.SetActive(false);
        m_goFansEmpty = FindTransform("GoFansEmpty").gameObject;  
        itemFansList = new ItemListView<FamilyPlayerData, FamilyInviteItem>(itemFansClone, scrollViewFans, 0, -80, itemFansParent);

        m_goFamilyLv = FindTransform("GoFamilyLevel").gameObject;  
        m_spFLIcon = FindComponent<UISprite>("ImgFLIcon");
        m_lblFLLevel = FindComponent<UILabel>("LblFLLevel");
        m_sliderCup = FindComponent<UISlider>("GoFLSlider");

        m_btnFLClose = FindComponent<Button>("BtnFLClose");
        m_btnFLClose.onClick = ClickFLClose;
        m_btnFLClose.label.text = TLanguage.GetContent(240044);

        m_goFamilyEditName = FindTransform("GoFamilyEditName").gameObject;  

        m_goENShow = FindTransform("GoENShowLastName").gameObject;  
        m_goENEdit = FindTransform("GoENEdit").gameObject;  

        // Clicking the mask closes the rename panel through HideEditFamilyName, which also
        // restores the name label.
        FindComponent<Button>("GoFamilyENMask").onClick = ClickCloseEditName;

        m_btnENShowEdit = FindComponent<Button>("BtnENEditShow");
        m_btnENShowEdit.label.text = TLanguage.GetContent(240967);  //点击修改
        m_btnENShowEdit.onClick = ClickShowEditName;

        m_btnENEditDo = FindComponent<Button>("BtnEditNameDo");
        m_btnENEditDo.label.text = TLanguage.GetContent(240716); //确认
        m_btnENEditDo.onClick = ClickEditNameDo;

        m_lblLastFname = FindComponent<UILabel>("LblFamilyENLastName");
        m_lblCostNum = FindComponent<UILabel>("LblENCostNum");
        m_lblHaveNum = FindComponent<UILabel>("LblENHaveNum");
        m_inputFname = FindComponent<UIInput>("inputFName");

        FindComponent<UILabel>("LblLevel").text = TLanguage.GetContent(240309);
        FindComponent<UILabel>("LblRankDesc").text = TLanguage.GetContent(240073);
        FindComponent<UILabel>("LblCurCupDesc").text = TLanguage.GetContent(240310);
        FindComponent<UILabel>("LblMemberDesc").text = TLanguage.GetContent(240311);
        FindComponent<UILabel>("LblFansDesc").text = TLanguage.GetContent(240312);
        FindComponent<UILabel>("LblOMemberDesc").text = TLanguage.GetContent(240311);
        FindComponent<UILabel>("LblOFansDesc").text = TLanguage.GetContent(240312);

        FindComponent<UILabel>("LblInviteListTitle").text = TLanguage.GetContent(240313);
        FindComponent<UILabel>("LblInviteEmpty").text = TLanguage.GetContent(240315);

        FindComponent<UILabel>("LblFLTitle").text = TLanguage.GetContent(240309);
        FindComponent<UILabel>("LblFLCupDesc").text = TLanguage.GetContent(240393);
        FindComponent<UILabel>("LblFLUpLevel").text = TLanguage.GetContent(240394);

        FindComponent<UILabel>("LblENNameDesc").text = TLanguage.GetContent(240969);
        FindComponent<UILabel>("LblENCostDesc").text = TLanguage.GetContent(240970);
        FindComponent<UILabel>("LblENHaveDesc").text = TLanguage.GetContent(240971);

        FindComponent<UILabel>("LblFamilyWarTime").text = TLanguage.GetContent(240980);

        // ShowNoticeMark also takes the bool from the ApplyMark event, so a mark for another
        // family stays hidden.
        EventDispatcher.AddEventListener<bool>(FamilyEvent.ApplyMark, ShowNoticeMark);
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    /// <summary>
    /// Calls the base first, then drops the cached item references and removes the two listeners
    /// added in Init, so no handler keeps pointing at a destroyed view.
    /// </summary>
    public override void Destory()
    {
        base.Destory();
        listMemberHead.Clear();
        itemInviteList.ItemList.Clear();
        itemFansList.ItemList.Clear();
        EventDispatcher.RemoveEventListener<bool>(FamilyEvent.ApplyMark, ShowNoticeMark);
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    /// <summary>
    /// Runs on Receive_VIP_Name and re-sets the name on every row in both lists. The update methods
    /// ask for those names through ReqVIPNameByPids.
    /// </summary>
    void UpdateVIPName()
    {
        foreach (FamilyInviteItem item in itemInviteList.ItemList)
        {
            item.SetName();
        }
        foreach (FamilyInviteItem item in itemFansList.ItemList)
        {
            item.SetName();
        }
    }
    /// <summary>
    /// Every open resets the screen. It asks for the personal notice only for the player's own
    /// family, presses tab button 0 and draws the Main tab, hides both list popups, and shows the
    /// notice mark from the model's stored flag.
    /// </summary>
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();

        if (Singleton<FamilyModel>.Instance.IsMyFamily())
            Singleton<FamilyControl>.Instance.GetPersonNotice();

        // Tab button index 0 must be the Main tab; OnClickMembers relies on index 1 being the
        // Member tab.
        m_tblTab.SetCurrentDownButton(0);
        SwitchTabView(FamilyViewTab.Main);

        m_goFansListView.SetActive(false);
        m_goInviteView.SetActive(false);

        ShowNoticeMark(Singleton<FamilyModel>.Instance.ApplyMark);
    }

	/// <summary>
	/// The member, notice and focus panels are separate views, so they are closed along with this
	/// one; otherwise they would stay on screen.
	/// </summary>
	private void ClickbtnClose(GameObject go)
    {
        CloseView(0f);
        Singleton<FamilyMemberView>.Instance.CloseView(0f);
        Singleton<FamilyNoticeView>.Instance.CloseView(0f);
        Singleton<FamilyFocusView>.Instance.CloseView(0f);
    }

    private void OnClickMain(GameObject go)
    {
        // Sends a new request for the current fid, but SwitchTabView draws from the data already
        // in the model straight away.
        Singleton<FamilyControl>.Instance.GetFamilyMainData(Singleton<FamilyModel>.Instance.familyData.fid);
        SwitchTabView(FamilyViewTab.Main);
    }

    private void OnClickMember(GameObject go) { SwitchTabView(FamilyViewTab.Member); }
    private void OnClickNotice(GameObject go) { SwitchTabView(FamilyViewTab.Notice); }

    private void ClickbtnFocusTab(GameObject go)
    {
        SwitchTabView(FamilyViewTab.Focus);
    }

    /// <summary>
    /// Comes from the member count area rather than the tab bar, so it presses tab button 1 itself
    /// to keep the tab bar in step.
    /// </summary>
    private void OnClickMembers(GameObject go)
    {
        m_tblTab.SetCurrentDownButton(1);
        SwitchTabView(FamilyViewTab.Member);
    }

    private void ClickCup(GameObject go)
    {
        Singleton<CommonDescView>.Instance.ShowDescView(240445, 240444);
    }

    /// <summary>
    /// For non-leaders UpdateMainView hides the input, and this check blocks the request as well.
    /// </summary>
    private void onSubmit()
    {
        if (Singleton<FamilyModel>.Instance.IsMyFamily() && Singleton<FamilyModel>.Instance.IsFamilyLeader())
            Singleton<FamilyControl>.Instance.EditFamilyDesc(m_inputFamilyDesc.value);
    }

    private void OnClickFlag(GameObject go)
    {
        if (Singleton<FamilyModel>.Instance.IsMyFamily() && Singleton<FamilyModel>.Instance.IsFamilyLeader())
            Singleton<FamilyModel>.Instance.OpenFlagView(FlagViewType.MainView);
    }

    private void OnClickSearch(GameObject go)
    {
        Singleton<FamilySearchView>.Instance.OpenView();
    }

    private void OnClickEditName(GameObject go)
    {
        m_goFamilyEditName.SetActive(true);
        ShowLastFamilyName();
    }

    private void ClickbtnQc(GameObject go) { }

    private void ClickbtnInvite(GameObject go)
    {
        if (Singleton<FamilyModel>.Instance.IsMyFamily())
            ShowInviteListView();
    }

    private void ClickbtnExit(GameObject go)
    {
        if (Singleton<FamilyModel>.Instance.IsMyFamily())
            Singleton<FamilyControl>.Instance.QuitFamilyReq();
    }

    private void ClickbtnFamilyWar(GameObject go)
    {
        Singleton<CommonDescView>.Instance.ShowDescView(240626, 240627);
    }

    /// <summary>
    /// Only works for another family. isFocus == 1 counts as followed, so a click sends a cancel
    /// request; any other value sends a follow request. UpdateFocusView draws the button state.
    /// </summary>
    private void ClickbtnFocus(GameObject go)
    {
        if (Singleton<FamilyModel>.Instance.IsMyFamily()) return;

        if (Singleton<FamilyModel>.Instance.familyData.isFocus == 1)
            Singleton<FamilyControl>.Instance.CancleFocusFamily(Singleton<FamilyModel>.Instance.familyData.fid);
        else
            Singleton<FamilyControl>.Instance.FocusFamily(Singleton<FamilyModel>.Instance.familyData.fid);
    }

    /// <summary>
    /// Joining is only offered for a family that is not the player's own.
    /// </summary>
    private void ClickbtnApply(GameObject go)
    {
        if (Singleton<FamilyModel>.Instance.IsMyFamily()) return;

        Singleton<FamilyControl>.Instance.JoinFamilyReq(Singleton<FamilyModel>.Instance.familyData.fid);
    }

    private void OnClickCloseInvite(GameObject go)
    {
        m_goInviteView.SetActive(false);
    }

    private void OnClickInviteAll(GameObject go)
    {
    }

    private void ClickFansList(GameObject go)
    {
        ShowFansListView();
    }

    private void OnClickCloseFans(GameObject go)
    {
        m_goFansListView.SetActive(false);
    }

    private void ClickLevel(GameObject go)
    {
        if (Singleton<FamilyModel>.Instance.IsMyFamily())
            ShowFamilyLevelView();
    }

    private void ClickFLClose(GameObject go)
    {
        m_goFamilyLv.SetActive(false);
    }

    private void ClickCloseEditName(GameObject go)
    {
        HideEditFamilyName();
    }

    /// <summary>
    /// Editing requires IsMyFamilyHead, a separate check from IsFamilyLeader used elsewhere. Anyone
    /// else gets message 240972, which closes itself.
    /// </summary>
    private void ClickShowEditName(GameObject go)
    {
        if (Singleton<FamilyModel>.Instance.IsMyFamily() && Singleton<FamilyModel>.Instance.IsMyFamilyHead())
        {
            m_goENShow.SetActive(false);
            m_goENEdit.SetActive(true);
            ShowEditName();
        }
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240972, 2);
        }
    }

    /// <summary>
    /// Checks run in order (empty, fewer than 2 characters, illegal text, filter word), and the
    /// first failure shows its message and stops. Length counts C# chars, so "A" fails and "AB"
    /// passes. The cost check uses &gt;=: with a cost of 100, a player with 100 gold leaves sends
    /// the rename, while one with 99 gets the rename panel closed and the recharge confirm view
    /// opened.
    /// </summary>
    private void ClickEditNameDo(GameObject go)
    {
        if (string.IsNullOrEmpty(m_inputFname.value))
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240197), 2);
            return;
        }
        else if (m_inputFname.value.Length < 2)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240150), 2);//名字长度不能小于：2
            return;
        }
        else if (TFilter.IsIllegalText(m_inputFname.value))
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240151), 2);//名字不能包含敏感词
            return;
        }
        else if (TFilter.IsContainFilterWord(m_inputFname.value))
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240152), 2);//名字不能包含关键字
            return;
        }

        // Submit runs before the cost check, so it also happens on the recharge path.
        m_inputFname.Submit();

        if (World.myInfo.goldLeaves >= TGlobalParam.GetInt("family_name_cost"))
        {
            Singleton<FamilyControl>.Instance.EditFamilyName(m_inputFname.value);
        }
        else//跳转到充值界面
        {
            HideEditFamilyName();

            Singleton<MallModel>.Instance.OpenRechargeConfirmView(null);
        }
    }

    #region View

    /// <summary>
    /// Each case sets this panel's own content and opens or closes the other views. The Member case
    /// does not open FamilyMemberView here; it only requests the member list. The focus view opens
    /// through OpenView() with no delay argument. A value outside the four cases changes nothing.
    /// </summary>
    public void SwitchTabView(FamilyViewTab tab)
    {
        switch (tab)
        {
            case FamilyViewTab.Main:
                {
                    m_goFMView.SetActive(true);
                    Singleton<FamilyMemberView>.Instance.CloseView(0f);
                    Singleton<FamilyNoticeView>.Instance.CloseView(0f);
                    Singleton<FamilyFocusView>.Instance.CloseView(0f);

                    UpdateMainView();
                    break;
                }
            case FamilyViewTab.Member:
                {
                    m_goFMView.SetActive(false);
                    Singleton<FamilyControl>.Instance.GetMemberList();
                    Singleton<FamilyNoticeView>.Instance.CloseView(0f);
                    Singleton<FamilyFocusView>.Instance.CloseView(0f);
                    break;
                }
            case FamilyViewTab.Notice:
                {
                    m_goFMView.SetActive(false);
                    Singleton<FamilyMemberView>.Instance.CloseView(0f);
                    Singleton<FamilyNoticeView>.Instance.OpenView(0f);
                    Singleton<FamilyFocusView>.Instance.CloseView(0f);
                    break;
                }
            case FamilyViewTab.Focus:
                {
                    m_goFMView.SetActive(false);
                    Singleton<FamilyMemberView>.Instance.CloseView(0f);
                    Singleton<FamilyNoticeView>.Instance.CloseView(0f);
                    Singleton<FamilyFocusView>.Instance.OpenView();
                    break;
                }
            default: break;
        }
    }

    public void CloseAllView()
    {
        // Returns early when the GameObject is gone, so calls made after the view is torn down do
        // nothing.
        if (gameObject == null) return;

        CloseView(0f);
        Singleton<FamilyMemberView>.Instance.CloseView(0f);
        Singleton<FamilyNoticeView>.Instance.CloseView(0f);
    }

    /// <summary>
    /// The mark can only appear for the player's own family, whatever isShow says.
    /// </summary>
    public void ShowNoticeMark(bool isShow)
    {
        if(Singleton<FamilyModel>.Instance.IsMyFamily())
            m_goNoticeMark.SetActive(isShow);
        else
            m_goNoticeMark.SetActive(false);
    }

    /// <summary>
    /// 更新家族信息显示
    /// </summary>
    public void UpdateMainView()
    {
        // The order matters. The my/other family containers are switched before UpdateFocusView
        // runs. UpdateFocusView writes m_lblOFans, which is written again below with the same
        // value. Member heads come first so that their head image loading starts early. The
        // WaitingView is closed at the end.
        UpdateMemberHead();

        UpdateFlag((int)Singleton<FamilyModel>.Instance.familyData.flag);
        m_goMyFamily.SetActive(Singleton<FamilyModel>.Instance.IsMyFamily());
        m_goOtherFamily.SetActive(!Singleton<FamilyModel>.Instance.IsMyFamily());
        UpdateFocusView();  //一定要在这之后
        m_lblFName.text = Singleton<FamilyModel>.Instance.familyData.name;
        m_lblFId.text = "ID:" + Singleton<FamilyModel>.Instance.familyData.fid;

        m_spLevel.spriteName = FamilyModel.GetFamilyLvIconName(Singleton<FamilyModel>.Instance.familyData.level);
        m_lblAllCup.text = Singleton<FamilyModel>.Instance.familyData.totalCup.ToString();
        // A cupRank of 0 is treated as unranked and shows a localized text instead of a number.
        if (Singleton<FamilyModel>.Instance.familyData.cupRank != 0)
            m_lblRank.text = Singleton<FamilyModel>.Instance.familyData.cupRank.ToString();
        else
            m_lblRank.text = TLanguage.GetContent(240207);  //未排名
        m_lblCurCup.text = Singleton<FamilyModel>.Instance.familyData.curCup.ToString();

        m_lblMember.text = Singleton<FamilyModel>.Instance.familyData.memberNum.ToString();
        m_lblFans.text = Singleton<FamilyModel>.Instance.familyData.fansNum.ToString();

        m_lblOMember.text = Singleton<FamilyModel>.Instance.familyData.memberNum.ToString();
        m_lblOFans.text = Singleton<FamilyModel>.Instance.familyData.fansNum.ToString();

        // The leader sees the editable input and the label is blanked so only one text shows. An
        // empty declaration puts a localized default into the input, and onSubmit would send it
        // like typed text.
        if (Singleton<FamilyModel>.Instance.IsMyFamily() && Singleton<FamilyModel>.Instance.IsFamilyLeader())
        {
            m_inputFamilyDesc.gameObject.SetActive(true);
            m_lblFamilyDesc.text = "";
            if (string.IsNullOrEmpty(Singleton<FamilyModel>.Instance.familyData.declaration))
                m_inputFamilyDesc.value = TLanguage.GetContent(240316);
            else
                m_inputFamilyDesc.value = Singleton<FamilyModel>.Instance.familyData.declaration;
        }
        else
        {
            m_inputFamilyDesc.gameObject.SetActive(false);
            if (string.IsNullOrEmpty(Singleton<FamilyModel>.Instance.familyData.declaration))
                m_lblFamilyDesc.text = TLanguage.GetContent(240317);
            else
                m_lblFamilyDesc.text = Singleton<FamilyModel>.Instance.familyData.declaration;
            // Clears the hidden input so a previous leader-mode value does not linger.
            m_inputFamilyDesc.value = "";
        }

        Singleton<WaitingView>.Instance.CloseView(0f);
    }

    public void UpdateFocusView()
    {
        // Returns early when the button is unbound, so calls made before Init do nothing.
        if(m_btnFocus == null) return;
        if (Singleton<FamilyModel>.Instance.familyData.isFocus == 1)
        {
            m_btnFocus.label.text = TLanguage.GetContent(240260);  //已关注
            m_btnFocus.background.spriteName = "button-xuanzhong2";
        }
        else
        {
            m_btnFocus.label.text = TLanguage.GetContent(240142);
            m_btnFocus.background.spriteName = "button-yaoqinghaoyou";
        }

        // Refreshes the other-family fan count, since following or unfollowing can change it.
        m_lblOFans.text = Singleton<FamilyModel>.Instance.familyData.fansNum.ToString();
    }

    /// <summary>
    /// 更新前五名贡献头像
    /// </summary>
    public void UpdateMemberHead()
    {
        int count = Singleton<FamilyModel>.Instance.familyData.majorMembers.Count;
        for (int n = 0; n < MAX_MEMBERS; n++)
        {
            if (n < count)
            {
                listMemberHead[n].SetActive(true);
                listMemberHead[n].SetData(Singleton<FamilyModel>.Instance.familyData.majorMembers[n]);
            }
            else
            {
                listMemberHead[n].SetActive(false);
            }
        }

        GetHeadUrl(Singleton<FamilyModel>.Instance.familyData.majorMembers);
    }

    /// <summary>
    /// Loads head URLs asynchronously. The callback checks isOpened, so a result that arrives after
    /// the view has closed is dropped.
    /// </summary>
    public void GetHeadUrl(List<ulong> headList)
    {
        AssetManager.Instance.LoadHeadUrl(headList, (heads) =>
        {
            if (isOpened)
                UpdateHead(heads);
        });
    }

    /// <summary>
    /// Matches each visible slot by the curPid its SetData gave it. A slot whose pid is missing
    /// from the dictionary keeps its current head.
    /// </summary>
    public void UpdateHead(Dictionary<ulong, string> heads)
    {
        int count = Singleton<FamilyModel>.Instance.familyData.majorMembers.Count;
        for (int n = 0; n < MAX_MEMBERS; n++)
        {
            if (n < count)
            {
                if (heads.ContainsKey(listMemberHead[n].curPid))
                {
                    listMemberHead[n].UpdateHead(heads[listMemberHead[n].curPid]);
                }
            }
        }
    }

    /// <summary>
    /// 更新家族旗帜图标
    /// </summary>
    /// <param name="index">类型</param>
    public void UpdateFlag(int index)
    {
        // Returns early when the sprite is unbound, so calls made before Init do nothing.
        if(m_spFlag == null) return;
        m_spFlag.spriteName = FamilyModel.GetFamilyFlagIconName(index);
    }

    /// <summary>
    /// 显示邀请成员列表
    /// </summary>
    public void ShowInviteListView()
    {
        if(m_goInviteView == null) return;
        m_goInviteView.SetActive(true);
        itemInviteList.CloseAllItem();

        Singleton<FamilyControl>.Instance.GetFamilyInviteList();
    }

    /// <summary>
    /// 更新邀请列表
    /// </summary>
    public void UpdateInviteList(List<FamilyPlayerData> InviteList, List<ulong> pids)
    {
        // Ignores results while the view is closed or not loaded.
        if (!isOpened || !isLoaded) return;
        if(gameObject == null) return;

        int count = InviteList.Count;
        if (count == 0)
        {
            m_goInviteEmpty.SetActive(true);
        }
        else
        {
            m_goInviteEmpty.SetActive(false);
        }

        // The invite list passes true, true to UpdateList, while the fans list passes false,
        // false. Head images and VIP names for the pids are requested afterward.
        itemInviteList.UpdateList(InviteList, true, true);
        itemInviteList.UpdateHead(pids);
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pids, false);
    }

    /// <summary>
    /// 显示家族粉丝列表
    /// </summary>
    public void ShowFansListView()
    {
        if(m_goFansListView == null) return;
        m_goFansListView.SetActive(true);
        itemFansList.CloseAllItem();

        scrollViewFans.ResetPosition();
        Singleton<FamilyControl>.Instance.GetFamilyFansList(Singleton<FamilyModel>.Instance.familyData.fid, 1);
    }

    /// <summary>
    /// 更新家族粉丝列表
    /// </summary>
    public void UpdateFansList(List<FamilyPlayerData> fansList, List<ulong> pids)
    {
        if (!isOpened || !isLoaded) return;
        if(gameObject == null) return;

        // count is the size of this page alone; DragFinished uses the model's familyFansList for
        // the next start index.
        int count = fansList.Count;

        itemFansList.UpdateList(fansList, false, false);
        itemFansList.UpdateHead(pids);
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pids, false);

        if (count == 0)
            m_goFansEmpty.SetActive(true);
        else
            m_goFansEmpty.SetActive(false);

        // Example: 25 rows keeps the scroll position and only refreshes the scrollbars, so the
        // user stays where they dragged; 15 rows resets to the top.
        if(count>20)
        scrollViewFans.UpdateScrollbars(true);
        else
        {
            scrollViewFans.ResetPosition();
            scrollViewFans.UpdatePosition();
         }
        Singleton<WaitingView>.Instance.CloseView(0f);

    }

    #region  粉丝滚动用
    /// <summary>
    /// Guards paging. A drag that ends at the bottom (scrollbar value 1) with dragEnd true requests
    /// fans starting after the ones loaded; with 20 loaded it asks from 21, then sets dragEnd
    /// false. Any other drag, including the next one at the bottom, sets dragEnd back to true. So
    /// repeated drags at the bottom alternate between requesting and resetting.
    /// </summary>
    bool dragEnd=true; 
    private void DragFinished()
    {
        if(scrollViewFans.verticalScrollBar.value==1&&dragEnd)
        {
        Singleton<FamilyControl>.Instance.GetFamilyFansList(Singleton<FamilyModel>.Instance.familyData.fid,Singleton<FamilyModel>.Instance.familyFansList.Count+1);
        dragEnd=false;
        }
        else
        {
        dragEnd=true;
        }
    }
    #endregion 

    /// <summary>
    /// 显示家族升级窗体
    /// </summary>
    public void ShowFamilyLevelView()
    {
        m_goFamilyLv.SetActive(true);

        TFamily data = TData<TFamily>.GetData((int)Singleton<FamilyModel>.Instance.familyData.level);
        m_spFLIcon.spriteName = FamilyModel.GetFamilyLvIconName(Singleton<FamilyModel>.Instance.familyData.level);
        m_lblFLLevel.text = TLanguage.GetContent(240392, Singleton<FamilyModel>.Instance.familyData.level);

        if (Singleton<FamilyModel>.Instance.familyData.level >= 5)
        {
            m_sliderCup.label.text = Singleton<FamilyModel>.Instance.familyData.totalCup + "/-";
            m_sliderCup.value = 1;
        }
        else
        {
            m_sliderCup.label.text = Singleton<FamilyModel>.Instance.familyData.totalCup + "/" + data.add_level_need_cup;
            float v = (float)Singleton<FamilyModel>.Instance.familyData.totalCup / data.add_level_need_cup;
            m_sliderCup.value = v > 1 ? 1 : v;
        }
    }

    /// <summary>
    /// Opens the rename panel in show mode with the previous name. An empty lastName passes a fixed
    /// literal instead.
    /// </summary>
    public void ShowLastFamilyName()
    {
        m_goENShow.SetActive(true);
        m_goENEdit.SetActive(false);
        if (string.IsNullOrEmpty(Singleton<FamilyModel>.Instance.familyData.lastName))
            m_lblLastFname.text = TLanguage.GetContent(240968, "无");
        else
            m_lblLastFname.text = TLanguage.GetContent(240968, Singleton<FamilyModel>.Instance.familyData.lastName);
    }

    /// <summary>
    /// Switches to edit mode with an empty input, and shows the cost from family_name_cost next to
    /// the player's current gold leaves, the same values ClickEditNameDo compares.
    /// </summary>
    public void ShowEditName()
    {
        m_goENShow.SetActive(false);
        m_goENEdit.SetActive(true);
        m_inputFname.value = "";
        m_lblCostNum.text = TGlobalParam.GetInt("family_name_cost").ToString();
        m_lblHaveNum.text = World.myInfo.goldLeaves.ToString();
    }

    /// <summary>
    /// Resets the name label from the model when the panel closes, so the label matches
    /// familyData.name whether or not a rename went through.
    /// </summary>
    public void HideEditFamilyName()
    {
        if(m_goFamilyEditName == null) return;
        m_goFamilyEditName.SetActive(false);
        m_lblFName.text = Singleton<FamilyModel>.Instance.familyData.name;
    }
    #endregion
}
