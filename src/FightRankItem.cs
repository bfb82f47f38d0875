/*
 * Binds one row of the post-fight ranking to a FightRankData record. The constructor finds the
 * row's child widgets by name, wires the item, report and like clicks, and records the starting
 * positions of the score and kill labels so SetKillMode can swap them later. SetData must run
 * before the click handlers, ShowReport, ShowFocus, UpdateReport or Pid, because they all read
 * m_data. SetData fills labels, rank, head and MVP icon, then resets the like cooldown and
 * refreshes the like and report widgets. Like state lives in m_data.isLike, and a one-second timer
 * blocks repeated taps while the like animation plays.
 */
using UnityEngine;
using System;
using Type = System.Type;
using Com.Game.Data;
using Com.Game;
using DORVOZA.Common;

/// <summary>
/// Wraps an existing row GameObject rather than being attached to it; FightRankView builds one per
/// row and reuses it across SetData calls.
/// </summary>
public class FightRankItem : ItemView {
    #region 成员变量
    private UISprite m_spRank;
    private UILabel m_labRank;
    private UILabel m_labName;
    private UILabel m_labLocation;
    private UILabel m_labScore;
    private Button m_btnFocus;
    private UISprite m_spPcHeadFg;
    private UITexture m_texPcHead;
    private UILabel m_lblKillNum;
    private UILabel m_lblCandyNum;
    private UISprite m_imgCandyNum;//蘑菇的图片
    private UILabel m_lblCandyKillNum;//击杀蘑菇的数量
    private UISprite m_imgCandyKillNum;//击杀蘑菇的图片
    private HeadItem headItem;
    private UISprite m_imgMvp;
    private TweenAlpha m_twaPlay;
    private TweenScale m_twsPlay;

    private GameObject m_goReport;
    private UILabel m_lblReported;
    private Button m_btnReport;

    private GameObject m_goLike;
    private Button m_btnLike;
    private TweenScale m_twsLikePlay;

    /// <summary>
    /// Original slots captured in the constructor. SetKillMode moves the two labels between these
    /// slots, so they must always hold the unswapped positions.
    /// </summary>
    private Vector2 m_scorePos;
    private Vector2 m_killNumPos;

    private FightRankData m_data;
    /// <summary>
    /// Set only at the end of the constructor; SetData does nothing until then.
    /// </summary>
    private bool isInited;
    private AddFollowButton addFollowButton;
    #endregion

    /// <summary>
    /// True while the like animation timer is pending; ClickbtnLike ignores taps in that window.
    /// </summary>
    private bool likeCd = false;
    /// <summary>
    /// Handle of the like cooldown timer. It starts at uint.MaxValue before any timer is added and
    /// is passed to TimerHeap.DelTimer before a new timer starts or new data arrives.
    /// </summary>
    private uint likeTimer = uint.MaxValue;

    public FightRankItem(GameObject go) {
        transform = go.transform;
        FillNameData(transform);
        m_spRank = FindComponent<UISprite>("ImgRank");
        m_labRank = FindComponent<UILabel>("LblRank");
        m_labName = FindComponent<UILabel>("LblName");
        m_labLocation = FindComponent<UILabel>("LblLocation");
        m_labScore = FindComponent<UILabel>("LblScore");
        m_btnFocus = FindComponent<Button>("BtnFocus");
        m_spPcHeadFg = FindComponent<UISprite>("HeadFg");
        m_texPcHead = FindComponent<UITexture>("HeadFgTex");
        m_lblKillNum = FindComponent<UILabel>("LblKillNum");
        m_lblCandyNum = FindComponent<UILabel>("LblCandyNum");
        m_imgCandyNum = FindComponent<UISprite>("ImgCandyIcon");
        m_lblCandyKillNum = FindComponent<UILabel>("LblKillCandyNum");
        m_imgCandyKillNum = FindComponent<UISprite>("ImgKillCandyIcon");
        m_imgMvp = FindComponent<UISprite>("ImgMvp");
        // The tweens sit on the same ImgMvp object as the icon, so FightRankView can replay them
        // whenever that icon is active.
        m_twaPlay = FindComponent<TweenAlpha>("ImgMvp");
        m_twsPlay = FindComponent<TweenScale>("ImgMvp");

        m_goReport = FindTransform("GoReport").gameObject;
        m_goReport.SetActive(false);
        m_lblReported = FindComponent<UILabel>("LblReported");
        m_btnReport = FindComponent<Button>("BtnReport");
        m_btnReport.onClick = ClickReport;
        FindComponent<UILabel>("LblReported").text = Com.Data.TLanguage.GetContent(240990);

        m_goLike = FindTransform("GoLike").gameObject;
        m_btnLike = FindComponent<Button>("BtnLike");
        // Uses += where the report and item clicks use =, so any handler already on the button
        // stays attached.
        m_btnLike.onClick += ClickbtnLike;
        m_twsLikePlay = FindComponent<TweenScale>("ImgLikeIconPlay");

        // Read before SetKillMode can move anything, so these are the prefab layout positions.
        m_scorePos = m_labScore.transform.localPosition;
        m_killNumPos = m_lblKillNum.transform.localPosition;

        addFollowButton = AddFollowButton.Decorate(m_btnFocus, 0);

        // Clicking anywhere on the row goes through ClickItem.
        transform.GetComponent<Button>().onClick = ClickItem;
        this.headItem = new HeadItem(this.m_spPcHeadFg, this.m_texPcHead);
        isInited = true;
        // Applies the AI-mode candy visibility once at construction; SetKillMode may hide the same
        // widgets again in Match mode.
        DJHide();
    }

    /// <summary>
    /// In AI mode the candy count label and icon are hidden; in every other mode they are shown.
    /// </summary>
    private void DJHide() {
        NGUITools.SetActive(m_lblCandyNum, !Singleton<FightModel>.Instance.mode.Equals(FightMode.AI));
        NGUITools.SetActive(m_imgCandyNum, !Singleton<FightModel>.Instance.mode.Equals(FightMode.AI));
    }

    #region 按钮事件
    /// <summary>
    /// Judges get no reaction, and clicking your own row does nothing; any other row opens that
    /// player's info view.
    /// </summary>
    private void ClickItem(GameObject go) {
        if (World.IsJudge)
            return;
        if (m_data.pid != World.pid)
            Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(m_data.pid);
    }

    private void ClickFocus(GameObject go) {
        if (World.IsJudge)
            return;
        Singleton<FriendControl>.Instance.Send1603_AddFocus(m_data.pid);
    }

    /// <summary>
    /// Passes the robot flag along with pid and name so the report view gets the row's robot value.
    /// </summary>
    private void ClickReport(GameObject go) {
        Singleton<ReportModel>.Instance.OpenReportView(m_data.pid, m_data.name, ReportType.FightRank, m_data.robot);
    }

    /// <summary>
    /// Three outcomes. A row already liked shows notice text 240518. A robot row (robot == 1) is
    /// marked liked locally and animated with no request. A real player goes through AddLike, and
    /// the row changes later when FightRankView receives Update_Like for that pid.
    /// </summary>
    private void ClickbtnLike(GameObject go) {
        if (likeCd)
            return;
        if (m_data.isLike)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240518));
        else
        {
            if (m_data.robot == 1)
            {
                m_data.isLike = true;
                UpdateLikeStatus(true);

            }
            else
                Singleton<PersonCenterControl>.Instance.AddLike(Pid);
        }
           
    }
    #endregion

    #region 数据处理相关函数
    /// <summary>
    /// In kill mode the kill count takes the score's original slot and the score takes the kill
    /// slot, and the killed-candy widgets appear. Otherwise both labels return to their own slots.
    /// Because both branches use the stored originals, repeating a call with the same flag leaves
    /// the layout unchanged.
    /// </summary>
    public void SetKillMode(bool isKillMode) {
        if (m_lblKillNum == null)
            return;

        if (isKillMode) {
            //是击杀模式

            m_lblKillNum.transform.localPosition = m_scorePos;
            m_labScore.transform.localPosition = m_killNumPos;
            m_imgCandyKillNum.gameObject.SetActive(true);
            m_lblCandyKillNum.gameObject.SetActive(true);
        }
        else {
            //不是击杀模式

            m_lblKillNum.transform.localPosition = m_killNumPos;
            m_labScore.transform.localPosition = m_scorePos;
            m_imgCandyKillNum.gameObject.SetActive(false);
            m_lblCandyKillNum.gameObject.SetActive(false);
        }
        //组队不显示
        if (Singleton<FightModel>.Instance.mode == FightMode.Match) {
            NGUITools.SetActive(m_imgCandyNum, false);
            NGUITools.SetActive(m_lblCandyNum, false);
            m_imgCandyKillNum.gameObject.SetActive(false);
            m_lblCandyKillNum.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Null name and location are replaced with empty strings on the record itself, so later
    /// readers of the same record see the empty values too.
    /// </summary>
    public void SetData(FightRankData data) {
        if (!isInited)
            return;

        m_data = data;
        if (data.name == null)
            data.name = "";
        if (data.location == null)
            data.location = "";

        // In team mode the name gets a team prefix, e.g. teamId 3 whose TTeam name is Red and
        // player Bob gives "[Red][Bob]".
        if (Singleton<FightModel>.Instance.mode.Equals(FightMode.Team)) {
            if (Com.Data.TData<Com.Data.TTeam>.Contains((int)data.teamId)) {
                m_labName.text = string.Format("[{0}][{1}]", Com.Data.TData<Com.Data.TTeam>.GetData((int)data.teamId).name, data.name);
            }
            else {
                // A teamId of 0 falls back without logging; any other id missing from the table is
                // logged. Both show the placeholder 未知 as the team.
                if (data.teamId != 0u) {
                    OutLog.Error(null, string.Concat("FightRankItem SetData ERROR:team.xml not exist id=", data.teamId));
                }
                m_labName.text = string.Format("[{0}][{1}]", "未知", data.name);
            }
        }
        else {
            m_labName.text = data.name;
        }
        m_labLocation.text = data.location;
        // The score label is built from text 240076 with the record's lenght value inserted.
        m_labScore.text = Com.Data.TLanguage.GetContent(240076, data.lenght);
        m_lblKillNum.text = data.killNum.ToString();
        m_lblCandyNum.text = data.candyNum.ToString();
        m_lblCandyKillNum.text = data.killCandyNum.ToString();
        SetRank((int)data.rank);
        addFollowButton.SetId(data.pid);
        headItem.SetData(data.pid);
        NGUITools.SetActive(m_imgMvp, data.mvp == 1);
        // A reused row may still have a pending like timer from its previous player. Deleting it
        // and clearing likeCd lets the new player's like button accept taps at once.
        TimerHeap.DelTimer(likeTimer);
        likeCd = false;
        // Called without isPlay, so new data only sets the button sprite and does not animate.
        UpdateLikeStatus();
        UpdateReport();
    }
    /// <summary>
    /// FightRankView calls this when VIP names arrive. It reapplies the name through the base
    /// SetName with the stored pid and does nothing before SetData.
    /// </summary>
    public void SetName() {
        if (m_labName == null || m_data == null)
            return;
        SetName(m_data.pid, m_labName, 1);
    }

    /// <summary>
    /// Report and like panels are shown alternately. On your own row the report panel stays hidden,
    /// so with isShow true your row shows neither panel.
    /// </summary>
    public void ShowReport(bool isShow) {
        if (m_data.pid == World.pid)
        {
            m_goReport.SetActive(false);
            m_goLike.SetActive(!isShow);
        }
        else
        {
            m_goReport.SetActive(isShow);
            m_goLike.SetActive(!isShow);
            if (isShow)
                UpdateReport();
        }
    }

    /// <summary>
    /// Shows the reported label when ReportModel marks this pid as reported, and the report button
    /// otherwise.
    /// </summary>
    public void UpdateReport() {
        if (m_lblReported != null) {
            m_lblReported.gameObject.SetActive(Singleton<ReportModel>.Instance.IsPlayerBeReport(m_data.pid));
            m_btnReport.SetActive(!Singleton<ReportModel>.Instance.IsPlayerBeReport(m_data.pid));
        }
    }
    /// <summary>
    /// 更新点赞状态 true表示点赞了
    /// </summary>
    public void UpdateLikeStatus(bool isPlay = false)
    {
        // Guards against use before construction finished, when the button would not be assigned.
        if (m_btnLike == null)
            return;
        if (m_data.isLike)
        {
            m_btnLike.background.spriteName = "button-zandianji";
            // isPlay only matters once the row is liked. It restarts the one-second timer that
            // keeps likeCd true and shows the like tween, then hides the tween when the timer
            // fires.
            if (isPlay)
            {
                TimerHeap.DelTimer(likeTimer);
                likeCd = true;
                m_twsLikePlay.gameObject.SetActive(true);
                m_twsLikePlay.Replay(true);
                likeTimer = TimerHeap.AddTimer(1000, 0, delegate
               {
                   likeCd = false;
                   // The tween object may be gone by the time the timer fires.
                   if (m_twsLikePlay != null)
                   {
                       m_twsLikePlay.gameObject.SetActive(false);
                   }
               });
            }

        }
        else
        {
            m_btnLike.background.spriteName = "button-zan";
        }
    }

    public void ShowFocus() {
        // The focus button is hidden for your own row, for robots, and for players FriendModel
        // already has as followed in its cache.
        if (m_data.pid == World.pid || m_data.robot == 1 || Singleton<FriendModel>.Instance.IsFollowInCache(m_data.pid))
        {
            m_btnFocus.SetActive(false);
        }
        else
        {
            m_btnFocus.SetActive(true);
        }
    }

    /// <summary>
    /// Ranks below 4 use a sprite and clear the text, e.g. rank 2 shows sprite NO2. Rank 7 hides
    /// the sprite and shows "7". Values below 1 also take the sprite branch.
    /// </summary>
    public void SetRank(int rank) {
        if (rank < 4) {
            m_spRank.gameObject.SetActive(true);
            m_spRank.spriteName = "NO" + rank.ToString();
            m_labRank.text = "";
        }
        else {
            m_spRank.gameObject.SetActive(false);
            m_labRank.text = rank.ToString();
        }
    }

    /// <summary>
    /// Called from the view's batched head URL load, so the URL is already known here.
    /// </summary>
    public void SetHead(string headUrl) {
        headItem.SetData(m_data.pid, headUrl);
    }

    /// <summary>
    /// Used for the player's own row, which is not part of the view's batched URL request.
    /// </summary>
    public void LoadAndSetHead() {
        headItem.SetData(m_data.pid, false);
    }


    #endregion

    #region 属性
    /// <summary>
    /// Reads m_data, so it is valid only after SetData.
    /// </summary>
    public UInt64 Pid { get { return m_data.pid; } }

    /// <summary>
    /// These accessors let FightRankView replay the MVP tweens after SetData shows the icon.
    /// </summary>
    public TweenAlpha GetTwa() {
        return m_twaPlay;
    }
    public TweenScale GetTws() {
        return m_twsPlay;
    }
    public GameObject GetMvp() {
        return m_imgMvp.gameObject;
    }


    #endregion
}
