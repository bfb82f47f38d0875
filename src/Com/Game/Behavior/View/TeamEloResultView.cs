/*
 * Shows the end-of-match report for team and family war fights. It has two ranking lists, one per
 * side, a win or loss banner, and either the family scores or the team reward. TeamEloResultView
 * reads everything from FamilyWarModel.Instance.warFightResult when it opens, and each row is a
 * TeamEloResultItem bound to a WarResultPlayer. In family war mode the headers and rows show
 * position and kills, and a timer leaves the fight automatically. In other modes the rows show
 * kill/dead/length and the reward panel shows unless the player is watching. The close button and
 * the timer both leave through LeaveFight.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Game.Data;
using Com.Data;
using Com.Game;
using DORVOZA.Common;


namespace Com.Game.Behavior.View
{
    /// <summary>
    /// One player row; curData is the WarResultPlayer last passed to SetData.
    /// </summary>
    public class TeamEloResultItem : ListItem<WarResultPlayer>    
    {
        UISprite m_spHead;
        UITexture m_texHead;
        Button m_btnFocus;
        AddFollowButton addFollowButton;
        UILabel m_labName;
        UILabel m_labPosition;
        UILabel m_labLocation;
        UILabel m_labKillNum;
        UILabel m_labScore;
        UILabel m_lblTeamData;
        UILabel m_labMvpScore;

        GameObject m_goScore;
        GameObject m_goMvp;

        TweenAlpha m_twaMvp;
        TweenScale m_twsMvp;

        public override void Init(Transform rootTransform)
        {
            base.Init(rootTransform);

            // The whole row is the click target for opening a player's profile.
            transform.GetComponent<Button>().onClick = ClickItem;

            m_spHead = FindComponent<UISprite>("HeadFg");
            m_texHead = FindComponent<UITexture>("HeadFgTex");
            // The texture head starts hidden, and HeadItem receives both head graphics.
            NGUITools.SetActive(m_texHead, false);

            m_HeadItem = new HeadItem(m_spHead, m_texHead);
            m_btnFocus = FindComponent<Button>("BtnFocus");
            m_labName = FindComponent<UILabel>("LblName");
            m_labPosition = FindComponent<UILabel>("LblPosition");
            m_labKillNum = FindComponent<UILabel>("LblKillNum");
            m_labScore = FindComponent<UILabel>("LblScore");
            m_lblTeamData = FindComponent<UILabel>("LblTeamData");
            m_labMvpScore = FindComponent<UILabel>("LblScoreMvp");

            m_goScore = FindTransform("GoScore").gameObject;
            m_goMvp = FindTransform("GoMvp").gameObject;
            // The alpha and scale tweens sit on the same GoMvp object that SetData shows or hides.
            m_twaMvp = FindComponent<TweenAlpha>("GoMvp");
            m_twsMvp = FindComponent<TweenScale>("GoMvp");
        }

        void ClickItem(GameObject go)
        {
            // Does nothing while World.IsJudge is set, and never opens the local player's own
            // profile.
            if (World.IsJudge)
                return;
            // 打开玩家详情界面
            if (curData.pid != World.pid) //自己排除
                Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(curData.pid);
        }

       
        /// <summary>
        /// Binds a row. A negative scoreChange is negated and passed with text 241260, and any
        /// other value goes to text 241259. So score 1500 with change -20 passes 1500 and 20.
        /// </summary>
        public override void SetData(WarResultPlayer data)
        {
           
            base.SetData(data);
            SetPid(data.pid);

            SetLabelColor(m_labName, curData.name);

            // 战绩
            if (Singleton<FightModel>.Instance.mode == FightMode.FamilyWar)
            {
                // Family war rows fill the position and kill columns and blank the team column;
                // other modes do the reverse.
                m_labPosition.text = FamilyModel.GetPositionName(curData.position);
                m_labKillNum.text = curData.kill.ToString();
                m_lblTeamData.text = "";
            }
            else
            {
                m_labPosition.text = "";
                m_labKillNum.text = "";
                // Kills, deaths and length joined by slashes: 5, 2 and 10 give 5/2/10.
                m_lblTeamData.text = string.Format("{0}/{1}/{2}",
                    data.kill,
                    data.dead,
                    data.length);
            }
            // mvp特效
            if (data.isMvp)
            {
                // Replay(true) restarts both tweens each time an MVP row is bound.
                m_goMvp.SetActive(true);
                m_twaMvp.Replay(true);
                m_twsMvp.Replay(true);
            }
            else
                m_goMvp.SetActive(false);

            // 分数
            if (curData.scoreChange < 0)
                m_labScore.text = TLanguage.GetContent(241260, curData.score, -curData.scoreChange);
            else
                m_labScore.text = TLanguage.GetContent(241259, curData.score, curData.scoreChange);
        }

        /// <summary>
        /// Wraps the text in NGUI color markup. One color is for the local player, one for players
        /// with isMyFamily, and a third for everyone else; the local player's color wins when both
        /// apply.
        /// </summary>
        void SetLabelColor(UILabel label, string text)
        {
            if (curData.pid == World.pid)
            {
                label.text = "[dbdb88]" + text + "[-]";
            }
            else if (curData.isMyFamily)
            {
                label.text = "[659be6]" + text + "[-]";
            }
            else
            {
                label.text = "[bea6ca]" + text + "[-]";
            }
        }

    }

    /// <summary>
    /// Fills two lists the same way, one for the player's side and one for the other side.
    /// </summary>
    public class TeamEloResultView : BaseView<TeamEloResultView>
    {
        
        Button m_btnClose;
        Button m_btnShare;

        GameObject m_goWarWin;
        GameObject m_goWarFail;

        UILabel m_lblMyFamilyScore;
        UILabel m_lblOtherFamilyScore;

        GameObject m_goFamilyScore;
        GameObject m_goTeamReward;

        UISprite m_spRewardIcon;
        UILabel m_lblRewardNum;
        UILabel m_lblMyTPosition;
        UILabel m_lblMyTKill;
        UILabel m_lblMyTeamDesc;

        UILabel m_lblOTPosition;
        UILabel m_lblOTKill;
        UILabel m_lblOTeamDesc;

        Transform itemParent;
        UIScrollView scrollView;
        GameObject itemClone;
        ItemListView<WarResultPlayer, TeamEloResultItem> itemListNew;

        Transform itemParentOther;
        UIScrollView scrollViewOther;
        GameObject itemCloneOther;
        ItemListView<WarResultPlayer, TeamEloResultItem> itemListNewOther;

        /// <summary>
        /// Row offset passed to both ItemListView instances.
        /// </summary>
        float itemHight = -90f;

        /// <summary>
        /// TimerHeap id of the auto-leave timer; it holds uint.MaxValue until a timer is added.
        /// </summary>
        uint autoCloseTimer = uint.MaxValue;

        public override string prefabName { get { return "TeamEloResultView"; } }
        public override bool isFullUI { get { return true; } }
        public override bool isNeedShowBg { get { return true; } }
        public override ViewType viewType { get { return ViewType.NormalView; } }
        public override ViewLayer layerType { get { return ViewLayer.UI2; } }

        protected override void Init()
        {

            m_btnClose = FindComponent<Button>("BtnClose");
            m_btnClose.onClick += ClickClose;
            m_btnShare = FindComponent<Button>("BtnShare");
            m_btnShare.label.text = TLanguage.GetContent(240020);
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
            // Each list clones its own hidden template into its own scroll view and parent.
            itemListNew = new ItemListView<WarResultPlayer, TeamEloResultItem>
                (itemClone, scrollView, 0, itemHight, itemParent);

            itemParentOther = FindTransform("OtherRankList");
            scrollViewOther = FindComponent<UIScrollView>("OtherRankList");
            itemCloneOther = FindTransform("OtherRankItem").gameObject;
            itemCloneOther.SetActive(false);
            itemListNewOther = new ItemListView<WarResultPlayer, TeamEloResultItem>
                (itemCloneOther, scrollViewOther, 0, itemHight, itemParentOther);

            m_lblMyTPosition = FindComponent<UILabel>("LblTitlePosition");
            m_lblMyTKill = FindComponent<UILabel>("LblTitleKill");
            m_lblMyTeamDesc = FindComponent<UILabel>("LblTeamDesc");

            m_lblOTPosition = FindComponent<UILabel>("LblOTitlePosition");
            m_lblOTKill = FindComponent<UILabel>("LblOTitleKill");
            m_lblOTeamDesc = FindComponent<UILabel>("LblOTeamDesc");

            // Headers get default texts here; SwitchMode rewrites them for the current mode on
            // every UpdateView.
            m_lblMyTPosition.text = TLanguage.GetContent(240474);
            m_lblMyTKill.text = TLanguage.GetContent(240147);
            m_lblMyTeamDesc.text = TLanguage.GetContent(240732);
            m_lblOTPosition.text = TLanguage.GetContent(240474);
            m_lblOTKill.text = TLanguage.GetContent(240147);
            m_lblOTeamDesc.text = TLanguage.GetContent(240732);

            FindComponent<UILabel>("LblTitleName").text = TLanguage.GetContent(240074);
            FindComponent<UILabel>("LblTitleScore").text = TLanguage.GetContent(230305);

            FindComponent<UILabel>("LblOTitleName").text = TLanguage.GetContent(240074);
            FindComponent<UILabel>("LblOTitleScore").text = TLanguage.GetContent(230305);
        }

        public override void Destory()
        {
            base.Destory();
            // Both row lists are cleared after the base teardown.
            itemListNew.ItemList.Clear();
            itemListNewOther.ItemList.Clear();
        }

        protected override void HanderAfterOpenView()
        {
            base.HanderAfterOpenView();
            // Data is read when the view opens, so warFightResult must already be filled by then.
            UpdateView();
        }

        void ClickClose(GameObject go)
        {
            // Closing by hand takes the same path as the auto-leave timer.
            LeaveFight();
        }

        void LeaveFight()
        {
            // The timer is removed first so it cannot send a second leave after a manual close.
            TimerHeap.DelTimer(autoCloseTimer);
            // 退出战斗
            Singleton<FightControl>.Instance.Send1104_LeaveFight();
            CloseView();
        }

        void OnClickShare(GameObject go)
        {

        }

        public void UpdateView()
        {
            // Returns while the view has no GameObject.
            if (gameObject == null)
                return;

            UpdateRankList();

            // A result of 1 shows the win banner and 0 shows the loss banner; any other value
            // shows neither.
            m_goWarWin.SetActive(FamilyWarModel.Instance.warFightResult.result == 1);
            m_goWarFail.SetActive(FamilyWarModel.Instance.warFightResult.result == 0);

            // Any earlier timer is removed before SwitchMode may add a new one, so repeated
            // UpdateView calls keep at most one auto-leave timer.
            TimerHeap.DelTimer(autoCloseTimer);

            SwitchMode();
        }

        public void SwitchMode()
        {
            // The header texts follow the row layout in TeamEloResultItem.SetData: position and
            // kills in family war, the team description otherwise.
            if (Singleton<FightModel>.Instance.mode == FightMode.FamilyWar)
            {
                m_lblMyTPosition.text = TLanguage.GetContent(240474);
                m_lblMyTKill.text = TLanguage.GetContent(240147);
                m_lblMyTeamDesc.text = "";

                m_lblOTPosition.text = TLanguage.GetContent(240474);
                m_lblOTKill.text = TLanguage.GetContent(240147);
                m_lblOTeamDesc.text = "";

                UpdateFaimlyWar();
            }
            else
            {
                m_lblMyTPosition.text = "";
                m_lblMyTKill.text = "";
                m_lblMyTeamDesc.text = TLanguage.GetContent(240732);

                m_lblOTPosition.text = "";
                m_lblOTKill.text = "";
                m_lblOTeamDesc.text = TLanguage.GetContent(240732);

                UpdateTeamReward();
            }
        }

        public void UpdateFaimlyWar()
        {
            m_goFamilyScore.SetActive(true);

            m_lblMyFamilyScore.text = FamilyWarModel.Instance.warFightResult.myScore.ToString();
            m_lblOtherFamilyScore.text = FamilyWarModel.Instance.warFightResult.otherScore.ToString();

            int time = TGlobalParam.GetInt("familywar_exitreport_time");

            // After familywar_exitreport_time, in TimerHeap's units, the view leaves the fight as
            // if the player had closed it. The id is kept so that LeaveFight and UpdateView can
            // delete the timer.
            autoCloseTimer = TimerHeap.AddTimer((uint)time, 0, delegate()
            {
                LeaveFight();
            });
        }

        public void UpdateTeamReward()
        {
            m_goFamilyScore.SetActive(false);
            // The reward panel hides while isWatchingTmp is set.
            m_goTeamReward.SetActive(!FamilyWarModel.Instance.isWatchingTmp);

            UpdateRewardNum();
        }

        public void UpdateRewardNum()
        {
            // Returns when the reward icon is not bound, as before Init runs.
            if (m_spRewardIcon == null)
                return;

            m_spRewardIcon.spriteName = TItems.GetImgNameByID
                (FamilyWarModel.Instance.rewardItemId);

            // isRewardMax equal to 1 shows the cap text; otherwise the amount shows with a plus
            // sign, such as +30 for 30.
            if (FamilyWarModel.Instance.isRewardMax == 1)
                m_lblRewardNum.text = TLanguage.GetContent(240801);
            else
                m_lblRewardNum.text = "+" + FamilyWarModel.Instance.rewardItemNum;
        }

        //更新排行列表
        public void UpdateRankList()
        {
            // Returns while the view is closed or its prefab is not loaded.
            if (!isOpened || !isLoaded)
                return;

            // Each list is filled from its side of warFightResult, then given that side's pids in
            // the same row order through UpdateHead.
            itemListNew.UpdateList(FamilyWarModel.Instance.warFightResult.myRank, true, true);

            int count = FamilyWarModel.Instance.warFightResult.myRank.Count;
            List<ulong> playerList = new List<ulong>();
            for (int i = 0; i < count; ++i)
            {
                playerList.Add(FamilyWarModel.Instance.warFightResult.myRank[i].pid);
            }

            itemListNew.UpdateHead(playerList);

            itemListNewOther.UpdateList(FamilyWarModel.Instance.warFightResult.otherRank, true, true);

            int countOther = FamilyWarModel.Instance.warFightResult.otherRank.Count;
            List<ulong> playerListOther = new List<ulong>();
            for (int i = 0; i < countOther; ++i)
            {
                playerListOther.Add(FamilyWarModel.Instance.warFightResult.otherRank[i].pid);
            }

            itemListNewOther.UpdateHead(playerListOther);
        }
    }
}
