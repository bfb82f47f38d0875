/*
 * Shows the end-of-match result screen: a win or fail banner, two player lists (own side and
 * opposing side) built through ItemListView of WarResultItem, and either family scores or a team
 * reward, depending on FightModel's mode. Opening the view runs UpdateView, which fills the lists,
 * picks the banner from warFightResult.result, cancels any pending auto-close timer and then calls
 * SwitchMode. In family-war mode an auto-close timer is started that leaves the fight just as the
 * close button does. Leaving first cancels that timer, then sends the leave-fight request and
 * closes the view.
 */
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;

public class FamilyWarResultView : BaseView<FamilyWarResultView>
{
    private Button m_btnClose;
    private Button m_btnShare;
    private GameObject m_goWarWin;
    private GameObject m_goWarFail;

    private UILabel m_lblMyFamilyScore;
    private UILabel m_lblOtherFamilyScore;

    private GameObject m_goFamilyScore;
    private GameObject m_goTeamReward;
    private UISprite m_spRewardIcon;
    private UILabel m_lblRewardNum;

    private UILabel m_lblMyTPosition;
    private UILabel m_lblMyTKill;
    private UILabel m_lblMyTeamDesc;
    private UILabel m_lblOTPosition;
    private UILabel m_lblOTKill;
    private UILabel m_lblOTeamDesc;

    private Transform itemParent;
    private UIScrollView scrollView;
    private GameObject itemClone;
    private ItemListView<WarResultPlayer, WarResultItem> itemListNew;
    /// <summary>
    /// Vertical step between rows, shared by both player lists.
    /// </summary>
    private float itemHight = -90;

    private Transform itemParentOther;
    private UIScrollView scrollViewOther;
    private GameObject itemCloneOther;
    private ItemListView<WarResultPlayer, WarResultItem> itemListNewOther;

    /// <summary>
    /// Handle of the auto-close timer. It starts at uint.MaxValue, before any timer exists, and is
    /// passed to DelTimer before a new timer is scheduled and when leaving the fight.
    /// </summary>
    private uint autoCloseTimer = uint.MaxValue;

    public override string prefabName
    {
        get { return "FamilyWarResultView"; }
    }

    public override bool isFullUI
    {
        get { return true; }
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
        m_btnClose = FindComponent<Button>("BtnClose");
        // Uses += so this handler is added to any already on the button.
        m_btnClose.onClick += ClickClose;
        m_btnShare = FindComponent<Button>("BtnShare");
        m_btnShare.label.text = Com.Data.TLanguage.GetContent(240020);
        m_btnShare.onClick = OnClickShare;

        m_goWarWin = FindTransform("GoWin").gameObject;
        m_goWarFail = FindTransform("GoFail").gameObject;
        m_lblMyFamilyScore = FindComponent<UILabel>("LblMyFamilyScore");
        m_lblOtherFamilyScore = FindComponent<UILabel>("LblOtherFamilyScore");

        m_goFamilyScore = FindTransform("GoFamilyScore").gameObject;
        m_goTeamReward = FindTransform("GoTeamReward").gameObject;
        m_spRewardIcon = FindComponent<UISprite>("TeamRewardIcon");
        m_lblRewardNum = FindComponent<UILabel>("LblRewardNum");

        itemParent = FindTransform("MyRankList");
        scrollView = FindComponent<UIScrollView>("MyRankList");
        itemClone = FindTransform("MyRankItem").gameObject;
        itemClone.SetActive(false);
        itemListNew = new ItemListView<WarResultPlayer, WarResultItem>(itemClone, scrollView,
            0, itemHight, itemParent, 0);

        itemParentOther = FindTransform("OtherRankList");
        scrollViewOther = FindComponent<UIScrollView>("OtherRankList");
        itemCloneOther = FindTransform("OtherRankItem").gameObject;
        itemCloneOther.SetActive(false);
        itemListNewOther = new ItemListView<WarResultPlayer, WarResultItem>(itemCloneOther, scrollViewOther,
            0, itemHight, itemParentOther, 0);

        // These headings are only initial values; SwitchMode overwrites them for the current mode.
        m_lblMyTPosition = FindComponent<UILabel>("LblTitlePosition");
        m_lblMyTKill = FindComponent<UILabel>("LblTitleKill");
        m_lblMyTeamDesc = FindComponent<UILabel>("LblTeamDesc");
        m_lblOTPosition = FindComponent<UILabel>("LblOTitlePosition");
        m_lblOTKill = FindComponent<UILabel>("LblOTitleKill");
        m_lblOTeamDesc = FindComponent<UILabel>("LblOTeamDesc");
        m_lblMyTPosition.text = Com.Data.TLanguage.GetContent(240474);
        m_lblMyTKill.text = Com.Data.TLanguage.GetContent(240147);
        m_lblMyTeamDesc.text = Com.Data.TLanguage.GetContent(240732);
        m_lblOTPosition.text = Com.Data.TLanguage.GetContent(240474);
        m_lblOTKill.text = Com.Data.TLanguage.GetContent(240147);
        m_lblOTeamDesc.text = Com.Data.TLanguage.GetContent(240732);

        FindComponent<UILabel>("LblTitleName").text = Com.Data.TLanguage.GetContent(240074);
        FindComponent<UILabel>("LblTitleScore").text = Com.Data.TLanguage.GetContent(230305);
        FindComponent<UILabel>("LblOTitleName").text = Com.Data.TLanguage.GetContent(240074);
        FindComponent<UILabel>("LblOTitleScore").text = Com.Data.TLanguage.GetContent(230305);
	}

    /// <summary>
    /// Empties both item pools after the base teardown.
    /// </summary>
    public override void Destory()
    {
        base.Destory();
        itemListNew.ItemList.Clear();
        itemListNewOther.ItemList.Clear();
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        UpdateView();
    }

    #region 事件
    private void ClickClose(GameObject go)
    {
        LeaveFight();
    }

    /// <summary>
    /// Shared by the close button and the auto-close timer; deleting the timer first keeps it from
    /// running LeaveFight a second time after a manual close.
    /// </summary>
    private void LeaveFight()
    {
        TimerHeap.DelTimer(autoCloseTimer);
        Singleton<FightControl>.Instance.Send1104_LeaveFight();
        CloseView();
    }

    private void OnClickShare(GameObject go)
    {
    }
    #endregion
    #region 数据更新
    /// <summary>
    /// Public so it can be rerun after opening; it returns early when the view's object is gone.
    /// </summary>
    public void UpdateView()
    {
        if (gameObject == null)
            return;

        UpdateRankList();

        // A result of 1 shows the win banner and 0 shows the fail banner; any other value shows
        // neither.
        m_goWarWin.SetActive(Singleton<FamilyWarModel>.Instance.warFightResult.result == 1);
        m_goWarFail.SetActive(Singleton<FamilyWarModel>.Instance.warFightResult.result == 0);

        // Cancels the timer from an earlier call before SwitchMode can schedule a new one, so
        // repeated updates never stack timers.
        TimerHeap.DelTimer(autoCloseTimer);
        SwitchMode();
    }

    /// <summary>
    /// In family-war mode the position and kill headings are filled and the team description is
    /// blanked; in any other mode it is the reverse. This matches WarResultItem, which fills
    /// position and kill only in family-war mode and the kill/dead/length summary otherwise.
    /// </summary>
    public void SwitchMode()
    {
        if (Singleton<FightModel>.Instance.mode == FightMode.FamilyWar)
        {
            m_lblMyTPosition.text = Com.Data.TLanguage.GetContent(240474);
            m_lblMyTKill.text = Com.Data.TLanguage.GetContent(240147);
            m_lblMyTeamDesc.text = "";
            m_lblOTPosition.text = Com.Data.TLanguage.GetContent(240474);
            m_lblOTKill.text = Com.Data.TLanguage.GetContent(240147);
            m_lblOTeamDesc.text = "";

            UpdateFaimlyWar();
        }
        else
        {
            m_lblMyTPosition.text = "";
            m_lblMyTKill.text = "";
            m_lblMyTeamDesc.text = Com.Data.TLanguage.GetContent(240732);
            m_lblOTPosition.text = "";
            m_lblOTKill.text = "";
            m_lblOTeamDesc.text = Com.Data.TLanguage.GetContent(240732);

            UpdateTeamReward();
        }
    }
    //家族战奖励
    public void UpdateFaimlyWar()
    {
        // Family-war mode shows the score block, hides the team reward and prints both family
        // scores.
        m_goFamilyScore.SetActive(true);
        m_goTeamReward.SetActive(false);

        m_lblMyFamilyScore.text = Singleton<FamilyWarModel>.Instance.warFightResult.myScore.ToString();
        m_lblOtherFamilyScore.text = Singleton<FamilyWarModel>.Instance.warFightResult.otherScore.ToString();
        // The delay comes from a global parameter and is passed unchanged as the first TimerHeap
        // argument; when it fires, LeaveFight runs as if close had been pressed.
        int closetime = Com.Data.TGlobalParam.GetInt("familywar_exitreport_time");
        autoCloseTimer = TimerHeap.AddTimer((uint)closetime, 0, delegate() { LeaveFight(); });
    }

    //组队奖励
    public void UpdateTeamReward()
    {
        m_goFamilyScore.SetActive(false);
        // The reward panel is hidden while isWatchingTmp is set, but the reward icon and number
        // are still updated below.
        if (Singleton<FamilyWarModel>.Instance.isWatchingTmp)
            m_goTeamReward.SetActive(false);
        else
            m_goTeamReward.SetActive(true);

        UpdateRewardNum();
    }

    /// <summary>
    /// Returns early if Init has not run yet. When isRewardMax equals 1, a language text replaces
    /// the amount; otherwise the amount is prefixed with a plus, so 5 becomes "+5".
    /// </summary>
    public void UpdateRewardNum()
    {
        if (m_spRewardIcon == null)
            return;
        m_spRewardIcon.spriteName = Com.Data.TItems.GetImgNameByID(Singleton<FamilyWarModel>.Instance.rewardItemId);
        if (Singleton<FamilyWarModel>.Instance.isRewardMax == 1)
            m_lblRewardNum.text = Com.Data.TLanguage.GetContent(240801);
        else
            m_lblRewardNum.text = "+" + Singleton<FamilyWarModel>.Instance.rewardItemNum;
    }

    /// <summary>
    /// Skipped unless the view is open and loaded. Both lists follow the same steps: fill the
    /// items, then pass their pids to UpdateHead to load head images.
    /// </summary>
    public void UpdateRankList()
    {
        if (!isOpened || !isLoaded) return;
        itemListNew.UpdateList(Singleton<FamilyWarModel>.Instance.warFightResult.myRank, true, true);
        int n = Singleton<FamilyWarModel>.Instance.warFightResult.myRank.Count;
        List<ulong> pids = new List<ulong>();
        for (int i = 0; i < n; i++)
        {
            pids.Add(Singleton<FamilyWarModel>.Instance.warFightResult.myRank[i].pid);
        }
        itemListNew.UpdateHead(pids);

        itemListNewOther.UpdateList(Singleton<FamilyWarModel>.Instance.warFightResult.otherRank, true, true);
        int m = Singleton<FamilyWarModel>.Instance.warFightResult.otherRank.Count;
        List<ulong> opids = new List<ulong>();
        for (int i = 0; i < m; i++)
        {
            opids.Add(Singleton<FamilyWarModel>.Instance.warFightResult.otherRank[i].pid);
        }
        itemListNewOther.UpdateHead(opids);
    }
    #endregion
}
