/*
 * Runs the Elo match entry screen. Opening it shows a waiting view, registers a one-shot listener
 * for command 2814 and requests the player's Elo score; the reply fills the score and rank labels.
 * The buttons start a single Elo match, create an Elo team through TeamModel, or cancel a team
 * match. ShowTeamReady shows or hides the ready panel and runs a counter that rises once per
 * second.
 */
using Com.Data;
using Com.Net;

public class TeamEloView : BaseView<TeamEloView>
{
    private UILabel lbScore;
    private UILabel lbRank;

    public override string prefabName
    {
        get { return "TeamEloView"; }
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

    private UnityEngine.GameObject goTeamReady;
    private uint teamMatchTimer;
    private UnityEngine.GameObject goTeamReadyCd;
    private UILabel lblTeamReady;
    private UILabel lblTeamCd;
    private Button btnTeamCancel;

    protected override void Init()
    {
        base.Init();

        //返回按钮
        this.FindComponent<Button>("BtnClose").onClick = delegate(UnityEngine.GameObject go) { this.CloseView(); };

        lbScore = this.FindComponent<UILabel>("LbScore");
        lbRank = this.FindComponent<UILabel>("LbRank");

        goTeamReady = FindTransform("GoTeamReady").gameObject;
        goTeamReady.SetActive(false);

        this.FindComponent<Button>("BtnSingle").onClick = ClickSingle;
        this.FindComponent<Button>("BtnTeam").onClick = ClickTeam;

        goTeamReadyCd = FindTransform("GoTeamReady").gameObject;
        lblTeamReady = this.FindComponent<UILabel>("LblTeamReady");
        lblTeamCd = this.FindComponent<UILabel>("LblTeamCd");
        btnTeamCancel = this.FindComponent<Button>("BtnCancel");
        btnTeamCancel.onClick = ClickbtnCancel;
        btnTeamCancel.label.text = TLanguage.GetContent(240736);
        this.FindComponent<UILabel>("LbContent").text = TLanguage.GetContent(241253);
    }
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // The listener is added before the request is sent, so the reply cannot arrive before
        // anyone is listening. It runs only once, so each opening registers it again.
        CmdEventDispatcher.AddCmdListenerOnce(2814, UpdateData);
        WaitingView.Instance.OpenView();

        TeamControl.Instance.Send2814_GetEloScore();
    }

    private void UpdateData()
    {
        WaitingView.Instance.CloseView();
        lbScore.text = TeamControl.Instance.eloScoreMsg.sc_elo_score.ToString();

        // The rank text is localized template 241249 filled with the server's rank percent.
        lbRank.text = TLanguage.GetContent(241249, TeamControl.Instance.eloScoreMsg.sc_rank_percent);
    }

    private void ClickSingle(UnityEngine.GameObject go)
    {
        FightControl.Instance.Send1116_TeamEloMatch(1);
    }

    private void ClickTeam(UnityEngine.GameObject go)
    {
        TeamModel.Instance.CreateTeam(TeamType.Elo);
    }

    public void ShowTeamReady(bool isShow)
    {
        // Any running count timer is removed first, so repeated calls never leave two timers
        // raising the same count. Hiding the panel stops the count and does not restart it.
        TimerHeap.DelTimer(teamMatchTimer);
        if (goTeamReadyCd != null)
            goTeamReadyCd.SetActive(isShow);
        if (isShow)
        {
            matchCount = 1;
            lblTeamReady.text = TLanguage.GetContent(240793);
            // Starts with no delay and repeats every 1000 ms, so the label shows 1, 2, 3 and so
            // on, one number per second, from the moment the panel appears.
            teamMatchTimer = TimerHeap.AddTimer(0, 1000, MatchTimer);
        }
    }

    int matchCount = 1;

    private void MatchTimer()
    {
        lblTeamCd.text = TLanguage.GetContent(240737, matchCount);
        matchCount++;
    }

    private void ClickbtnCancel(UnityEngine.GameObject go)
    {
        FightControl.Instance.Send1117_TeamEloCancel();
    }
}
