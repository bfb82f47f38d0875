/*
 * Drives the full-screen team room: five member slots cloned from one hidden template, buttons to
 * leave, start a match or talk, and a match-wait panel with a running counter. Init finds the
 * controls, builds the slots and registers event listeners, which Destory removes again. Each time
 * the view opens it hides the wait panel and refills the slots from TeamModel's members and
 * leader; closing hides the panel again so its timer stops. Start and cancel branch on
 * TeamModel.teamType, and only the leader may start. A finished voice talk starts a cooldown
 * counted down by a timer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.Data;
using System.Linq;
using DORVOZA.Common;

/// <summary>
/// 组队框架 类型：PK
/// </summary>
public class TeamView : BaseView<TeamView>
{
    public override string prefabName { get { return "TeamView"; } }
    public override ViewLayer layerType { get { return ViewLayer.UI2; } }

    public override ViewType viewType { get { return ViewType.NormalView; } }

    public override bool isFullUI { get { return true; } }

    public override bool isNeedShowBg { get { return true; } }
    

    #region  基本信息
    /// <summary>
    /// The slot loops index PlayerBtn from 0 to this value, so it must match the number of clones
    /// InitView creates.
    /// </summary>
    private uint MemberNum = 5;

    /// <summary>
    /// Copied from TeamModel in OnGetTeamInfo and compared with World.pid to decide who gets
    /// leader-only actions.
    /// </summary>
    private ulong leaderPid;

    private Button BtnClose;
    private Button BtnStart;
    private Button BtnVoice;
    private UILabel lblNextTalkCdTime;
    private GameObject MemberDetail;

    private List<TeamItem> PlayerBtn = new List<TeamItem>();

    private UILabel LblTitle;
    private GameObject goTitlepic;
    private GameObject goTeamDesc;
    #endregion

    #region  组队匹配信息

    private GameObject goTeamReadyCd;
    private UILabel lblTeamReady;
    private UILabel lblTeamCd;
    private Button btnTeamCancel;

    uint teamMatchTimer;
    /// <summary>
    /// The number shown in the wait panel; ShowTeamReady resets it to 1 each time the panel is
    /// shown.
    /// </summary>
    int matchCount = 1;
    #endregion
    uint timerNextTalk;
    bool isNextTalkCd = false;
    /// <summary>
    /// The remaining voice cooldown. TalkEndListener reloads it from config and NextTalkTimer
    /// counts it down.
    /// </summary>
    int timerNextTalkCount = 3;
    #region 逻辑
    protected override void Init()
    {
        BtnClose = this.FindComponent<Button>("BtnClose");
        BtnStart = this.FindComponent<Button>("BtnStart");
        BtnVoice = this.FindComponent<Button>("BtnVoice");
        lblNextTalkCdTime = BtnVoice.FindChild("lblVoiceCdTime").GetComponent<UILabel>();
        BtnClose.onClick = this.ClickbtnClose;
        BtnStart.onClick = this.ClickbtnStart;
        BtnVoice.onClick = this.ClickbtnVoice;
        BtnStart.label.text = TLanguage.GetContent(240734);

        LblTitle = this.FindComponent<UILabel>("LblTitle");

        goTitlepic = FindTransform("titlepic").gameObject;
        goTeamDesc = FindTransform("GoTeamDesc").gameObject;
        MemberDetail = FindTransform("MemberDetail").gameObject;
        // Must run after MemberDetail is found, because InitView clones that template.
        InitView();
       
        goTeamReadyCd = FindTransform("GoTeamReady").gameObject;
        lblTeamReady = this.FindComponent<UILabel>("LblTeamReady");
        lblTeamCd = this.FindComponent<UILabel>("LblTeamCd");
        btnTeamCancel = this.FindComponent<Button>("BtnCancel");
        btnTeamCancel.onClick = this.ClickbtnCancel;
        btnTeamCancel.label.text = TLanguage.GetContent(240736);
        this.FindComponent<UILabel>("LblTeamDesc1").text = TLanguage.GetContent(240738);
        this.FindComponent<UILabel>("LblTeamDesc2").text = TLanguage.GetContent(240739);
        this.FindComponent<UILabel>("LblTeamDesc3").text = TLanguage.GetContent(240740);

        // Each listener added here has a matching removal in Destory.
        EventDispatcher.AddEventListener<TalkType>(SpeechEvent.TalkEnd, TalkEndListener);
        EventDispatcher.AddEventListener<UInt64>(GameEvent.Update_Follow, onUpdateFollow);
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
        EventDispatcher.AddEventListener<bool,Com.Net.SocketType>(Com.Net.NetEvent.NetLinkOk, NetTryReconnect);
    }
    public override void Destory()
    {
        base.Destory();
        PlayerBtn.Clear();
        EventDispatcher.RemoveEventListener<TalkType>(SpeechEvent.TalkEnd, TalkEndListener);
        EventDispatcher.RemoveEventListener<UInt64>(GameEvent.Update_Follow, onUpdateFollow);
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
        EventDispatcher.RemoveEventListener<bool, Com.Net.SocketType>(Com.Net.NetEvent.NetLinkOk, NetTryReconnect);
    }
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Hiding the panel first also deletes any match timer left from a previous opening, before
        // the slots are refilled.
        ShowTeamReady(false);
        OnGetTeamInfo();
    }

    public override void AutoUpdateWhenTopClose()
    {
        // Refreshes only the local player's slot, picking up name, gender and head changes made
        // while another view was on top.
        UpdateMyInfo();
    }

    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
        ShowTeamReady(false);
    }
    //初始化
    private void InitView()
    {
        MemberDetail.SetActive(false);
        Vector3 vector = MemberDetail.transform.localPosition;
        // Slots are spaced by half the template's absolute x. For example, a template at x = -400
        // gives a step of 200, so the slots sit at -400, -200, 0, 200 and 400.
        float x = Math.Abs(vector.x / 2);
        //复制后面的
        for (int i = 0; i < MemberNum && PlayerBtn.Count < MemberNum; i++)
        {
            // The PlayerBtn.Count check caps the clones at MemberNum even if this runs again. The
            // template itself stays hidden.
            GameObject Player = GameObject.Instantiate(MemberDetail) as GameObject;
            Player.transform.SetParent(MemberDetail.transform.parent);
            Player.transform.localPosition = new Vector3(vector.x + x * i, vector.y, vector.z);
            Player.transform.localScale = Vector3.one;
            Player.SetActive(true);
            TeamItem teamItem = Player.AddComponent<TeamItem>();
            PlayerBtn.Add(teamItem);
        }
    }


    /// <summary>
    /// Turns off the delete button on every slot and leaves the head button enabled only on the
    /// first slot.
    /// </summary>
    private void SetBtnEvent()
    {
        for (int i = 0; i < MemberNum; i++)
        {
            TeamItem item = PlayerBtn[i];
            if (i > 0)
            {
                item.SetDelBtn(false);
                item.SetHeadBtn(false);
            }
            else
            {
                item.SetDelBtn(false);
                item.SetHeadBtn(true);
            }
        }
    }

    public void OnGetTeamInfo()
    {
        List<TeamData> members = Singleton<TeamModel>.Instance.MemberList;
        // Returns early while the view is closed, before Init has found the title, or when the
        // list is empty. The title is built from the first member's name.
        if (!isOpened || LblTitle == null || members.Count <= 0) return;
        LblTitle.text = members[0].name + TLanguage.GetContent(240210);
        
        leaderPid = Singleton<TeamModel>.Instance.teamLeaderId;
        UpdateTeamType();
        UpdateBtnInfo(members);
    }

    private void UpdateBtnInfo(List<TeamData> members)
    {
        List<ulong> idlist = new List<ulong>();
        for (int i = 0; i < MemberNum; i++)
        {
            TeamItem item = PlayerBtn[i];
            // If more than five members arrive, every slot falls into the empty branch. Otherwise,
            // slots past the member count are cleared and given id 0.
            if (i < members.Count && members.Count <= 5)
            {
                idlist.Add(members[i].pid);
                item.SetId(members[i].pid);
                item.SetInfoBg(true);
                item.SetHead();
                item.SetPlayer(members[i].name);
                item.SetSex(members[i].gender);
                if (Singleton<TeamModel>.Instance.teamType == TeamType.Elo)
                    item.SetEloScore(members[i].eloScore);
                else
                    item.SetGrade(members[i].score);
                // The kick button is shown only when the local player leads, and it is then
                // removed again from the local player's own slot.
                item.SetDelBtn(World.pid == leaderPid);
                item.SetHeadBtn(true);
                if (World.pid == members[i].pid)//自己没有踢出按钮
                    item.SetDelBtn(false);
            }
            else
            {
                item.SetInfoBg(false);
                item.SetId(0);
                item.SetDelBtn(false);
                item.SetHeadBtn(false);
            }
        }
        // UpdateVIPName, bound to Receive_VIP_Name, later re-renders the names on all slots.
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(idlist);
    }

    public void UpdateTeamType()
    {
        // Activity shows the description block and places the buttons at y = -150. Elo and Normal
        // place them at y = -250. Only Normal shows the title picture and uses the first start
        // label.
        if (Singleton<TeamModel>.Instance.teamType == TeamType.Activity)
        {
            goTeamDesc.SetActive(true);
            goTitlepic.SetActive(false);
            BtnStart.label.text = TLanguage.GetContent(240735);
            BtnVoice.transform.localPosition = new Vector3(-512, -150, 0);
            BtnStart.transform.localPosition = new Vector3(0, -150, 0);
        }
        else if (Singleton<TeamModel>.Instance.teamType == TeamType.Elo)
        {
            goTeamDesc.SetActive(false);
            goTitlepic.SetActive(false);
            BtnStart.label.text = TLanguage.GetContent(240735);
            BtnVoice.transform.localPosition = new Vector3(-512, -250, 0);
            BtnStart.transform.localPosition = new Vector3(0, -250, 0);
        }
        else
        {
            goTeamDesc.SetActive(false);
            goTitlepic.SetActive(true);
            BtnStart.label.text = TLanguage.GetContent(240734);
            BtnVoice.transform.localPosition = new Vector3(-512, -250, 0);
            BtnStart.transform.localPosition = new Vector3(0, -250, 0);
        }
    }

    /// <summary>
    /// 更新我自己头像名字等信息
    /// </summary>
    public void UpdateMyInfo()
    {
        for (int i = 0; i < PlayerBtn.Count; i++)
        {
            TeamItem member = PlayerBtn[i];
            // Stops at the first slot holding the local pid. The title is rewritten only when that
            // player is the leader.
            if (member.PlayerId == World.pid)
            {
                member.SetPlayer(Singleton<PersonCenterModule>.Instance.GetRoleName());
                member.SetSex(Singleton<PersonCenterModule>.Instance.GetMyGender());
                member.SetHead();
                if (World.pid == leaderPid)
                    LblTitle.text = Singleton<PersonCenterModule>.Instance.GetRoleName() + TLanguage.GetContent(240210);
                return;
            }
        }
    }

    private void UpdateVIPName()
    {
        foreach (var member in PlayerBtn)
        {
            member.SetName();
        }
    }
    #endregion
    #region 组队匹配
    //组队匹配中
    public void ShowTeamReady(bool isShow)
    {
        // The old timer is deleted on every call, so repeated shows never stack timers, and hiding
        // also stops the counter.
        TimerHeap.DelTimer(teamMatchTimer);
        if (goTeamReadyCd != null)
            goTeamReadyCd.SetActive(isShow);
        if (isShow)
        {
            matchCount = 1;
            lblTeamReady.text = TLanguage.GetContent(240793);
            // Each MatchTimer tick shows the current count and then increments it, so the first
            // tick shows 1.
            teamMatchTimer = TimerHeap.AddTimer(0, 1000, MatchTimer);
        }
    }

    void MatchTimer()
    {
        lblTeamCd.text = TLanguage.GetContent(240737,matchCount);
        matchCount++;
    }
    #endregion
    #region 关注
    //服务器通知关注成功
    private void onUpdateFollow(UInt64 pid)
    {
        for (int i = 0; i < PlayerBtn.Count; i++)
        {
            // Empty slots carry id 0 and are skipped.
            if (PlayerBtn[i].PlayerId != 0)
            {
                if (pid == PlayerBtn[i].PlayerId)
                    PlayerBtn[i].UpdateFollow();
            }
        }
    }
    #endregion

    #region talk
    private void TalkEndListener(TalkType type)
    {
        if (type == TalkType.TeamView)
        {
            isNextTalkCd = true;
            // The cooldown length comes from config. The flag blocks ClickbtnVoice until
            // NextTalkTimer counts the value down to zero.
            timerNextTalkCount = TGlobalParam.GetInt("voicecd_teamui");
            timerNextTalk = TimerHeap.AddTimer(0, 1000, this.NextTalkTimer);
        }
    }

    void NextTalkTimer()
    {
        if (lblNextTalkCdTime == null) return;
        // For example, a cooldown of 3 shows 3, 2 and 1 on successive ticks; the fourth tick
        // clears the label, deletes the timer and lifts the block.
        if (timerNextTalkCount > 0)
        {
            lblNextTalkCdTime.text = Com.Data.TLanguage.GetContent(240085, timerNextTalkCount);
            NGUITools.SetActive(lblNextTalkCdTime, true);
            timerNextTalkCount--;
        }
        else
        {
            lblNextTalkCdTime.text = "";
            TimerHeap.DelTimer(timerNextTalk);
            isNextTalkCd = false;
        }
    }
    #endregion

    //重连回来后,如果还在队伍里,就不关闭了
    void NetTryReconnect(bool isReconeect, Com.Net.SocketType type)
    {
        // Only a successful reconnect of the game socket while this view is open schedules the
        // membership check.
        if (type == Com.Net.SocketType.Game && this.isOpened && isReconeect)
        {
            int time = 30;
            int repCount = 0;
            // One-shot timer with a delay of 30 and a repeat count of 0 that closes the view after
            // a game-socket reconnect, unless the player is still in the team.
            TimerHeap.AddTimer((uint)time, repCount, () =>
            {
                // Membership is judged by whether the local pid appears in TeamModel's list at the
                // moment the timer fires.
                if (!Singleton<TeamModel>.Instance.MemberList.Any(m => m.pid == World.pid))
                    this.CloseView();
            });
        }
    }
    #region 按钮回调
    /// <summary>
    /// 开始语音
    /// </summary>
    private void ClickbtnVoice(GameObject go)
    {
        // Ignores presses while the cooldown counter is still running.
        if (isNextTalkCd) return;
        Singleton<SpeechModel>.Instance.StartTalk(TalkType.TeamView);
    }

    /// <summary>
    /// 点击关闭
    /// </summary>
    private void ClickbtnClose(GameObject go)
    {
        string content = "";
        // The leader and other members see different confirmation texts. On Sure, the view closes
        // first and then the leave request is sent.
        if (World.pid == leaderPid)
            content = TLanguage.GetContent(240211);
        else
            content = TLanguage.GetContent(240212);
        
        Singleton<ConfirmView>.Instance.ShowSureCancel(content, ConfirmBtnType.Sure, () =>
        {
            CloseView();
            Singleton<TeamControl>.Instance.SendLeaveTeam();
        }, ConfirmBtnType.Cancel);
    }

    /// <summary>
    /// 队长开始匹配
    /// </summary>
    private void ClickbtnStart(GameObject go)
    {
        // Non-leaders only get a notice. For the leader, Activity and Elo send match requests (Elo
        // with 2), and Normal calls Login with 4 when World.IsDJVersion() is true, or with 2
        // otherwise.
        if (leaderPid == World.pid)
        {
            if(Singleton<TeamModel>.Instance.teamType == TeamType.Activity)
            {
                Singleton<FightControl>.Instance.Send1112_TeamActivityMatch();
            }
            else if (Singleton<TeamModel>.Instance.teamType == TeamType.Elo)
            {
                Singleton<FightControl>.Instance.Send1116_TeamEloMatch(2);
            }
            else if (World.IsDJVersion())
                Singleton<LoginView>.Instance.Login(4);//单挑稳定局
            else
                Singleton<LoginView>.Instance.Login(2);//普通
        }
        else
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240174), 2f);
    }

    private void ClickbtnCancel(GameObject go)
    {
        // The leader cancels immediately; any other member has to confirm first.
        if (leaderPid == World.pid)
            CancelMatch();
        else
            Singleton<ConfirmView>.Instance.ShowSureCancel(TLanguage.GetContent(240799), ConfirmBtnType.Quit, () =>
            {
                CancelMatch();
            }, ConfirmBtnType.Cancel);
    }

    void CancelMatch()
    {
        // Normal teams have no branch here, so cancelling does nothing for them.
        if (Singleton<TeamModel>.Instance.teamType == TeamType.Activity)
            Singleton<FightControl>.Instance.Send1113_TeamActivityCancel();
        else if (Singleton<TeamModel>.Instance.teamType == TeamType.Elo)
            Singleton<FightControl>.Instance.Send1117_TeamEloCancel();
    }

    #endregion
}
