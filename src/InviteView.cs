/*
 * Shows one incoming team invitation as a pop-up and sends the player's accept or refuse answer
 * back to the server. TeamControl opens the view and, in the open callback, passes the team id and
 * inviter data to OnGetInviteInfo, which stores the ids that SendResultMsg sends later. Opening
 * starts an auto-close timer and writes its id to TeamModel.inviteID, so a timer can close the
 * view only while its invite is still the most recent one. Both buttons send the answer first and
 * then close the view.
 */
using Com.Net;
using UnityEngine;
using Com.Data;

public class InviteView : BaseView<InviteView>
{
    private ulong teamId;
    private ulong invitorId;
    private uint inviteViewID;//避免多个invite消息之间关闭上一个而开始按钮的事件

    #region 界面组件

    private Button BtnYes;
    private Button BtnNo;
    private UILabel LblName;
    private UILabel LblGrade;
    private UISprite ImgSex;
    private UISprite spBg;
    private UILabel lblTitle;

    #endregion

    #region

    /// <summary>
    /// 界面预制体名
    /// </summary>
    public override string prefabName
    {
        get { return "InviteView"; }
    }

    /// <summary>
    /// 界面显示类型
    /// </summary>
    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUI; }
    }

    public override ViewType viewType
    {
        get { return ViewType.NormalView; }
    }

    public override bool isFullUI
    {
        get { return false; }
    }

    public override bool isNeedShowBg
    {
        get { return false; }
    }

    public override bool isHideFxWhenOpen
    {
        get { return false; }
    }

    public override bool isCloseMainUI
    {
        get { return false; }
    }

    public override bool isDestory
    {
        get { return false; }
    }

    public override bool isShowInBattle
    {
        get { return true; }
    }

    #endregion

    private UITexture m_texHead;
    private UISprite m_spHead;
    protected HeadItem m_HeadItem;

    protected override void Init()
    {
        BtnYes = this.FindComponent<Button>("BtnYes");
        BtnNo = this.FindComponent<Button>("BtnNo");
        LblName = this.FindComponent<UILabel>("LblName");
        LblGrade = this.FindComponent<UILabel>("LblGrade");
        ImgSex = this.FindComponent<UISprite>("ImgSex");
        spBg = this.FindComponent<UISprite>("NoticeViewBg");
        lblTitle = this.FindComponent<UILabel>("NoticeViewTitle");

        m_texHead = this.FindComponent<UITexture>("PcHeadTex");
        m_spHead = this.FindComponent<UISprite>("HeadFg");
        m_HeadItem = new HeadItem(m_spHead, m_texHead);

        BtnYes.onClick += OnClickBtnYes;
        BtnNo.onClick += OnClickBtnNo;
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();

        uint timerId = 0;
        // Starts a one-shot timer after invite_team_disappear seconds, scaled to milliseconds, so
        // a value of 10 gives 10000. The closure reads timerId when it fires, and by then the
        // variable holds the id returned here. The view is kept rather than destroyed and can be
        // reopened for a new invite, so a timer left from an earlier invite finds a different
        // inviteID and returns without closing the view.
        timerId = TimerHeap.AddTimer((uint)(TGlobalParam.GetInt("invite_team_disappear") * 1000), 0, delegate
                                                                                                              {
            if (!isOpened || !isLoaded)
                return;

            if (timerId != TeamModel.Instance.inviteID)
                return;
            CloseView();
        });
        inviteViewID = timerId;
        TeamModel.Instance.inviteID = inviteViewID;
        // The background and title follow the team type that the receive handler set just before
        // opening. A type outside these three keeps whatever was shown last time.
        if (TeamModel.Instance.teamType == TeamType.Activity)
        {
            spBg.spriteName = "panel-yaoqingdikuang2";
            lblTitle.text = TLanguage.GetContent(240730);
        }
        else if (TeamModel.Instance.teamType == TeamType.Normal)
        {
            spBg.spriteName = "panel-yaoqingdikuang";
            lblTitle.text = TLanguage.GetContent(240731);
        }
        else if (TeamModel.Instance.teamType == TeamType.Elo)
        {
            spBg.spriteName = "panel-xintuanzhanyaoqingdikuang";
            lblTitle.text = lblTitle.text = TLanguage.GetContent(241247);
        }
    }

    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
        //不提醒用户
    }

    private void OnClickBtnYes(GameObject go)
    {
        // Marks that an invite was accepted during battle. UpdateTeamInfo checks this flag so it
        // does not open the team view automatically.
        if (World.isInBattle)
            TeamModel.Instance.isReceiveTeamInvite = true;

        SendResultMsg((byte) EnumAnswerInviteRet.ACCEPT_INVITE);

        CloseView();
    }

    private void OnClickBtnNo(GameObject go)
    {
        SendResultMsg((byte) EnumAnswerInviteRet.REFUSE_INVITE);

        CloseView();
    }

    /// <summary>
    /// 发送协议消息给服务器
    /// </summary>
    private void SendResultMsg(byte result)
    {
        // SendAnswerInvite picks the cross-team or normal protocol from TeamModel.teamType, so
        // this relies on that type still matching the invite being answered.
        TeamControl.Instance.SendAnswerInvite(LoginModel.Instance.userName, (uint) World.myself.cfgId, result,
                                              teamId, invitorId);
    }

    public void OnGetInviteInfo(ulong id, TeamData info)
    {
        teamId = id;
        invitorId = info.pid;
        LblName.text = info.name;
        LblGrade.text = PersonCenterModule.GetGradeNameAndStar((int) info.score);
        // Any gender value other than BOY shows the girl icon.
        if (info.gender == (byte)EnumSex.BOY)
            ImgSex.spriteName = "icon_boy";
        else
        {
            ImgSex.spriteName = "icon_girl";
        }

        m_HeadItem.SetData(invitorId, false);
    }
}
