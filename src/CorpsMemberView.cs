/*
 * Shows one team's details, member list and leader controls. Opening calls RefreshData, which
 * requests team info 2406 for CorpsModel.curTeamId and shows a waiting indicator. The listener for
 * command 2406, registered in Init and removed in Destory, runs OnGetTeamInfo. OnGetTeamInfo reads
 * CorpsModel.TeamInfo, closes the indicator, fills the labels and list, and sets which buttons are
 * visible. These depend on whether the player is leader, whether this is their own team, and
 * CorpsModel.State.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Game;
using Com.Net;
using Com.Data;
using Com.Game.Data;
using DORVOZA.Common;

public class CorpsMemberView : BaseView<CorpsMemberView>
{       
    UILabel lbMatchTime;
    UILabel lbMatchRound;
    UILabel lbTeamName;
    UILabel lbTeamId;
    UILabel lblLeader;
    UILabel lblDesc;
    UIInput inputDesc;

    Button btnDismiss;
    Button btnPwd;
    Button btnApply;
    Button btnSchedule;
    Button btnEnter;
    Button btnDesc;

    Button btnJoin;

    ItemListView<PPowerTeamPlayer, CorpsMemberItem> memberList;
    bool isShowBtn;
    GameObject goMatchTip;

    GameObject goApplyMark;

    public override string prefabName
    {
        get
        {
            return "CorpsMemberView";
        }
    }

    public override bool isFullUI
    {
        get
        {
            return true;
        }
    }

    public override bool isNeedShowBg
    {
        get
        {
            return true;
        }
    }

    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.UI2;
        }
    }

    protected override void Init()
    {
        base.Init();
        this.FindComponent<Button>("BtnClose").onClick = (go) => { CloseView(); };

        btnDismiss = this.FindComponent<Button>("BtnDismiss");
        btnPwd = this.FindComponent<Button>("BtnPwd");
        btnSchedule = this.FindComponent<Button>("BtnSchedule");                       
        
        lbMatchTime = this.FindComponent<UILabel>("LbMatchTime");
        lbMatchRound = this.FindComponent<UILabel>("LbMatchRound");
        lbTeamName = this.FindComponent<UILabel>("LbCorpsName");
        lbTeamId = this.FindComponent<UILabel>("LbCorpsId");
        lblLeader = this.FindComponent<UILabel>("LbLeader");
        lblDesc = this.FindComponent<UILabel>("LblDesc");
        inputDesc = this.FindComponent<UIInput>("inputDesc");
        // The declaration is sent on submit, not on every keystroke.
        EventDelegate.Add(inputDesc.onSubmit, onSubmit);
        inputDesc.defaultText = TLanguage.GetContent(241063);

        GameObject itemObj = FindTransform("MemberItem").gameObject;
        // The template is hidden so that only copies made by memberList appear.
        itemObj.SetActive(false);
        memberList = new ItemListView<PPowerTeamPlayer, CorpsMemberItem>(
            itemObj, this.FindComponent<UIScrollView>("MemberList"), 159, -80, itemObj.transform.parent);

        btnDismiss.onClick = OnClickDismiss;
        btnDismiss.label.text = TLanguage.GetContent(241061);

        btnPwd.onClick = OnClickChangePwd;
        btnPwd.label.text = TLanguage.GetContent(241046);

        btnApply = this.FindComponent<Button>("BtnApply");
        btnApply.onClick = delegate(GameObject go2)
        {            
            Singleton<CorpsApplyView>.Instance.OpenView();
        };
        btnApply.label.text = TLanguage.GetContent(241074); 

        this.FindComponent<Button>("BtnSearch").onClick = delegate(GameObject go3)
        {
            Singleton<CorpsSearchView>.Instance.OpenView();
        };

        btnSchedule.onClick = delegate(GameObject go4)
        {
            Singleton<CorpsScheduleView>.Instance.OpenView();
        };
        btnSchedule.label.text = TLanguage.GetContent(241094);

        btnEnter = this.FindComponent<Button>("BtnEnter");
        btnEnter.onClick = ClickEnter;
        btnEnter.label.text = TLanguage.GetContent(241097);

        btnDesc = this.FindComponent<Button>("BtnDesc");
        btnDesc.onClick = ClickDesc;
        btnDesc.label.text = TLanguage.GetContent(241038);

        btnJoin = this.FindComponent<Button>("BtnJoin");
        btnJoin.onClick = ClickJoin;
        btnJoin.label.text = TLanguage.GetContent(241040);

        btnJoin.SetActive(false);

        goMatchTip = FindTransform("GoMatchTip").gameObject;

        this.FindComponent<UILabel>("LbMatchTip").text = TLanguage.GetContent(241125);

        goApplyMark = FindTransform("applyMark").gameObject;

        // The listener stays registered while the view exists, even when it is closed, so
        // OnGetTeamInfo can run at any time the command arrives.
        CmdEventDispatcher.AddCmdListener(2406, OnGetTeamInfo);
    }

    /// <summary>
    /// Every time the view opens, it asks for fresh team data and refreshes the apply mark.
    /// </summary>
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        RefreshData();
        UpdateApplyMark();
    }

    

    public override void Destory()
    {
        base.Destory();
        // Unregisters the handler added in Init so it does not run after the view is destroyed.
        CmdEventDispatcher.RemoveCmdListener(2406, OnGetTeamInfo);
    }

    void ClickEnter(GameObject go)
    {        
        Singleton<CompetitionControl>.Instance.Send1109_EnterFight();
    }

    void ClickDesc(GameObject go)
    {        
        Singleton<CommonDescView>.Instance.ShowDescView(241089, 241087);
    }

    /// <summary>
    /// A team with no password gets a direct join request with an empty password. Otherwise the
    /// player is first asked for the password through ShowJoinPassword.
    /// </summary>
    void ClickJoin(GameObject go)
    {
        if (string.IsNullOrEmpty(Singleton<CorpsModel>.Instance.TeamInfo.sc_team_password))
            Singleton<CorpsControl>.Instance.Send2401_ApplyJoinCorps(Singleton<CorpsModel>.Instance.TeamInfo.power_team_id, ""); //申请入队
        else
            Singleton<CorpsModel>.Instance.ShowJoinPassword(Singleton<CorpsModel>.Instance.TeamInfo.power_team_id);
    }

    /// <summary>
    /// Only a leader sends the declaration change, and the leader flag is checked again when the
    /// player submits.
    /// </summary>
    void onSubmit()
    {
        if (Singleton<CorpsModel>.Instance.TeamInfo.sc_is_leader != 1)
            return;
        Singleton<CorpsControl>.Instance.Send2411_ChangeDeclaration(inputDesc.value);
    }

	public void OnGetTeamInfo()
    {

        // Returns early when the view object is gone, because the listener can still fire after
        // the view is closed.
        if (gameObject == null)
        {
             return;
        }
        Singleton<WaitingView>.Instance.CloseView();
        bool isLeader = (Singleton<CorpsModel>.Instance.TeamInfo.sc_is_leader == 1);
        // isLeader controls editing the declaration in any state. meLeader also requires sign-up
        // and controls the dismiss, password and apply buttons.
        bool meLeader = isLeader && (Singleton<CorpsModel>.Instance.State == CorpsState.SignUp);
        ShowPowerTeamsInfoMsg_2406 team = Singleton<CorpsModel>.Instance.TeamInfo;

        lbTeamName.text = team.sc_team_name;
        lbTeamId.text = TLanguage.GetContent(240060, team.power_team_id);
        lblLeader.text = TLanguage.GetContent(241060, team.sc_leader_name);

        // ReadyFight shows the next round and Fight shows the current one. With sc_cur_war_num 2,
        // that gives 3 and 2.
        if (Singleton<CorpsModel>.Instance.State == CorpsState.ReadyFight)
        {
            lbMatchRound.text = TLanguage.GetContent(241122, team.sc_cur_war_num + 1);
        }
        else if (Singleton<CorpsModel>.Instance.State == CorpsState.Fight)
        {
            lbMatchRound.text = TLanguage.GetContent(241123, team.sc_cur_war_num);
        }
        else
            lbMatchRound.text = "";

        // A start tick of 0 means no match time, so the label is cleared. The label text differs
        // for the player's own team and other teams.
        if (team.sc_start_tick != 0)
        {
            if (team.power_team_id == Singleton<CorpsModel>.Instance.MyTeamId)
            {
                lbMatchTime.text = TLanguage.GetContent(241093, CommonUtils.GetDateTimeBySecond(team.sc_start_tick).ToString("yyyy-MM-dd HH:mm"));
            }
            else
            {
                lbMatchTime.text =  TLanguage.GetContent(241203, CommonUtils.GetDateTimeBySecond(team.sc_start_tick).ToString("yyyy-MM-dd HH:mm"));
            }
        }
        else
            lbMatchTime.text = "";

        // pids keeps the server's order for loading head images and VIP names. The displayed list
        // is split into fighters and others.
        List<ulong> pids = new List<ulong>();
        List<PPowerTeamPlayer> fightPlayers = new List<PPowerTeamPlayer>();
        List<PPowerTeamPlayer> nonePlayers = new List<PPowerTeamPlayer>();
        for (int i = 0; i < team.sc_player_list.Count; i++)
        {
            pids.Add(team.sc_player_list[i].pid);
            if (team.sc_player_list[i].is_fight == 1)
                fightPlayers.Add(team.sc_player_list[i]);
            else
                nonePlayers.Add(team.sc_player_list[i]);
        }
        // Fighters come first, followed by everyone else. Each group keeps the server's order.
        fightPlayers.AddRange(nonePlayers);
        memberList.UpdateList(fightPlayers, true, false);
        memberList.UpdateHead(pids);
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pids, false);

        btnDismiss.gameObject.SetActive(meLeader);
        btnPwd.gameObject.SetActive(meLeader);
        btnApply.gameObject.SetActive(meLeader);
        // Entering the fight is offered only for the player's own team during the Fight state.
        btnEnter.SetActive(((Singleton<CorpsModel>.Instance.TeamInfo.power_team_id == Singleton<CorpsModel>.Instance.MyTeamId)
            && Singleton<CorpsModel>.Instance.State == CorpsState.Fight));
        // The schedule button is hidden only during sign-up.
        btnSchedule.gameObject.SetActive(Singleton<CorpsModel>.Instance.State != CorpsState.SignUp);
        // A MyTeamId of 0 means the player has no team. Joining is offered only then, and only
        // during sign-up.
        btnJoin.SetActive((Singleton<CorpsModel>.Instance.MyTeamId == 0) && Singleton<CorpsModel>.Instance.State == CorpsState.SignUp);

        // Leaders edit the declaration in the input and see an empty label. Other players see the
        // declaration, or placeholder text 241064 when there is none, in the label.
        if (isLeader)
        {
            lblDesc.text = "";
            inputDesc.gameObject.SetActive(true);
            // An empty declaration leaves the input's value alone and only changes its placeholder
            // text.
            if (string.IsNullOrEmpty(Singleton<CorpsModel>.Instance.TeamInfo.sc_declaration))
                inputDesc.defaultText = TLanguage.GetContent(241064);
            else
                inputDesc.value = Singleton<CorpsModel>.Instance.TeamInfo.sc_declaration;
        }
        else
        {
            if (string.IsNullOrEmpty(Singleton<CorpsModel>.Instance.TeamInfo.sc_declaration))
                lblDesc.text = TLanguage.GetContent(241064);
            else
                lblDesc.text = Singleton<CorpsModel>.Instance.TeamInfo.sc_declaration;
            inputDesc.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Asks for data about the team chosen in CorpsModel.curTeamId, which is not necessarily the
    /// player's own team. The reply reaches OnGetTeamInfo through the 2406 listener.
    /// </summary>
    public void RefreshData()
    {
        Singleton<CorpsControl>.Instance.Send2406_TeamInfo(Singleton<CorpsModel>.Instance.curTeamId);
        Singleton<WaitingView>.Instance.OpenView();
    }

    /// <summary>
    /// Returns when goApplyMark is unset, so it is safe to call before Init. Otherwise it mirrors
    /// CorpsModel.isApplyMark.
    /// </summary>
    public void UpdateApplyMark()
    {
        if (goApplyMark == null)
            return;
        goApplyMark.SetActive(Singleton<CorpsModel>.Instance.isApplyMark);
    }


    /// <summary>
    /// Asks for confirmation, and the dismiss request 2404 is sent only on Sure.
    /// </summary>
    void OnClickDismiss(GameObject go)
    {
        Singleton<ConfirmView>.Instance.ShowSureCancel(241068, ConfirmBtnType.Sure, delegate()
        {
            Singleton<CorpsControl>.Instance.Send2404_Dismiss();
        }, ConfirmBtnType.Cancel, null, true, false);
    }

    void OnClickChangePwd(GameObject go)
    {
        Singleton<CorpsPwdShowView>.Instance.OpenView();
    }
}
