/*
 * Popup showing the player's family-war reward: personal score, win count, candy and ballon
 * amounts, plus a line with the family rank. Opening always uses the fought layout through
 * ShowFightReward. ShowNoFightReward is the other layout, which shows the welcome block and moves
 * the close button and reward group. Closing also closes FamilyWarView.
 */
using UnityEngine;
using DORVOZA.Common;

public class FamilyWarRewardView : BaseView<FamilyWarRewardView>
{
    private Button m_btnClose;

    private GameObject m_goFighted;
    private GameObject m_goWelcome;
    private GameObject m_goReward;

    private UILabel m_lblFightTip;
    private UILabel m_lblScore;
    private UILabel m_lblWinCount;
    private UILabel m_lblFamilyScore;
    private UILabel m_lblCandy;
    private UILabel m_lblBall;
    public override string prefabName
    {
        get { return "FamilyWarRewardView"; }
    }

    public override bool isFullUI
    {
        get { return false; }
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
        this.m_btnClose = FindComponent<Button>("BtnClose");
        this.m_btnClose.onClick = OnClickClose;

        m_goFighted = FindTransform("GoFighted").gameObject;
        m_goWelcome = FindTransform("GoWelcome").gameObject;
        m_goReward = FindTransform("GoReward").gameObject;

        m_lblFightTip = FindComponent<UILabel>("lblFightTip");
        m_lblScore = FindComponent<UILabel>("lblScore");
        m_lblWinCount = FindComponent<UILabel>("lblWinCount");
        m_lblFamilyScore = FindComponent<UILabel>("lblFamilyScore");
        m_lblCandy = FindComponent<UILabel>("lblCandy");
        m_lblBall = FindComponent<UILabel>("lblBall");

        FindComponent<UILabel>("lblScoreTxt").text = Com.Data.TLanguage.GetContent(240617);
        FindComponent<UILabel>("lblWinTxt").text = Com.Data.TLanguage.GetContent(240618);
        FindComponent<UILabel>("lblFamilyScoreTxt").text = Com.Data.TLanguage.GetContent(240619);
        FindComponent<UILabel>("lblRewardTxt").text = Com.Data.TLanguage.GetContent(240620);
        FindComponent<UILabel>("lblWelcomeTxt").text = Com.Data.TLanguage.GetContent(240621);
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        ShowFightReward();

        // A nonzero rank is printed into the rank line; zero falls back to language entry 240621,
        // the same text given to the welcome label in Init.
        if (Singleton<FamilyWarModel>.Instance.warReward.rank != 0)
            m_lblFightTip.text = string.Format("家族排行:{0}", Singleton<FamilyWarModel>.Instance.warReward.rank);
        else
            m_lblFightTip.text = Com.Data.TLanguage.GetContent(240621);
    }

    #region 事件
    /// <summary>
    /// Closing also closes FamilyWarView, so both disappear together.
    /// </summary>
    private void OnClickClose(GameObject go)
    {
        CloseView();
        Singleton<FamilyWarView>.Instance.CloseView();
    }
    #endregion

    //获取活动奖励结果
    public void ShowFightReward()
    {
        // The two layouts differ only in positions and blocks shown: here the button sits at -155
        // and the reward group at -60, against -130 and 0 in ShowNoFightReward.
        m_btnClose.transform.localPosition = new Vector3(0f, -155f, 0f);
        m_goReward.transform.localPosition = new Vector3(0f, -60f, 0f);
        m_goFighted.SetActive(true);
        m_goWelcome.SetActive(false);

        m_lblScore.text = Singleton<FamilyWarModel>.Instance.warReward.score.ToString();
        m_lblWinCount.text = Singleton<FamilyWarModel>.Instance.warReward.winCount.ToString();
        m_lblCandy.text = Singleton<FamilyWarModel>.Instance.warReward.candy.ToString();
        m_lblBall.text = Singleton<FamilyWarModel>.Instance.warReward.ballon.ToString();
    }

    /// <summary>
    /// Shows only the welcome block and the candy and ballon amounts; score and win count are left
    /// untouched.
    /// </summary>
    public void ShowNoFightReward()
    {
        m_btnClose.transform.localPosition = new Vector3(0f, -130f, 0f);
        m_goReward.transform.localPosition = new Vector3(0f, 0f, 0f);
        m_goFighted.SetActive(false);
        m_goWelcome.SetActive(true);
        m_lblCandy.text = Singleton<FamilyWarModel>.Instance.warReward.candy.ToString();
        m_lblBall.text = Singleton<FamilyWarModel>.Instance.warReward.ballon.ToString();
    }
}
