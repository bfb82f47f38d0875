/*
 * Holds the client-side state of the family war and turns server replies into view updates.
 * FamilyWarControl sends the requests, and the replies land in the handle methods here. Those
 * methods copy the message data into the fields and then open or refresh the matching view, while
 * views such as FamilyWarReadyView and FamilyWarTeamItem read the fields back. isWarOpen drives
 * OpenFamilyWarView. The flags isClickOpenViewMark, isWarFighting and isWarWatching decide whether
 * a status reply or a return to the login view reopens the war view.
 */
using System;
using System.Collections.Generic;
using Com.Data;
using Com.Net;
using Com.Game.Behavior.View;

public class FamilyWarModel : BaseModel<FamilyWarModel>
{
    //1 战盟战报名期，2 战盟战进行期，3 战盟战发奖期
    public int isWarOpen = 0;

    public FamilyWarDataVo familyWarData;

    public List<WarTeamMemberData> memberList;
    public List<WarTeamMemberData> applyList;

    public List<FamilyWarScoreRank> familyWarScoreRank;

    public FamilyWarReward warReward;

    public List<FamilyWarWinRank> familyWinRank;

    public WarResultData warFightResult;

    public Boolean isClickOpenViewMark = false;
    public Boolean isWarFighting = false;

    public int warReadyCdTime = 3;
    public ReadyViewType readyType = ReadyViewType.FamilyWar;

    public UInt64 curOpenTeamId = 0;
    public Boolean curOpenTeamIsMy = false;

    public int applyNum = 0;

    public Boolean isWatchingTmp = false;

    public int rewardItemId = 0;
    public int rewardItemNum = 0;
    public int isRewardMax = 0;

    public Boolean isWarWatching = false;

    public FamilyWarModel()
    {
        familyWarData = new FamilyWarDataVo();
        memberList = new List<WarTeamMemberData>();
        applyList = new List<WarTeamMemberData>();
        familyWarScoreRank = new List<FamilyWarScoreRank>();
        warReward = new FamilyWarReward();
        warFightResult = new WarResultData();
        familyWinRank = new List<FamilyWarWinRank>();

        // Returning to the login view after a FamilyWar fight or watch reopens the war view, and a
        // user switch wipes the war state.
        EventDispatcher.AddEventListener<FightMode>(GameEvent.Return_LoginView, ExitFamilyWar); 
        EventDispatcher.AddEventListener(GameEvent.Switch_User_Complete, ResetFamilyWar);
    }

    //打开战盟战界面
    public void OpenFamilyWar()
    {
        // The flag must be set before the status request so that SetFamilyWarOpenStatus opens the
        // view when the reply arrives; a status update without the flag only changes state.
        isClickOpenViewMark = true;
        FamilyWarControl.Instance.GetFamilyWarStatus();
    }

    public void SetFamilyWarOpenStatus(int status, int cdTime)
    { 
        isWarOpen = status;
        // cdTime is used only for status 4, which opens the ready countdown; status 3 closes that
        // countdown.
        if (isWarOpen == 2)
            isWarFighting = true;
        else if (isWarOpen == 3)
            FamilyWarReadyView.Instance.CloseView();
        else if (isWarOpen == 4)
            ShowFightReadyCd(cdTime);

        if (isClickOpenViewMark)
        {
            // Cleared before opening, so one click opens the view only once.
            isClickOpenViewMark = false;
            OpenFamilyWarView();
        }
    }

    //退出战盟战战场
    public void ExitFamilyWar(FightMode mode)
    {
        if (mode == FightMode.FamilyWar)
        {
            // Fighting takes precedence over watching, and with neither flag set nothing opens.
            // isWarFighting is still true while OpenFamilyWarView runs and is cleared afterwards.
            if (isWarFighting)
            {
                OpenFamilyWarView();
                isWarFighting = false;
            }
            else if (isWarWatching)
            {
                isWarWatching = false;
                OpenFamilyWarView();
            }
        }
    }

    //重置
    public void ResetFamilyWar()
    {
        isWarOpen = 0;
        isClickOpenViewMark = false;
        isWarFighting = false;

        familyWarData = new FamilyWarDataVo();

        applyNum = 0;

        isWarWatching = false;

        LoginView.Instance.UpdateFamilyWarBtn();
        LoginView.Instance.UpdateFamilyWarMark(false);
    }

    //观战
    public void WatchFamilyWar(string fightRoom, UInt64 pid)
    {
        WatchController.Instance.Send1802_Watch(fightRoom, pid);
        // Marks watching so that ExitFamilyWar reopens the war view when the player returns to the
        // login view.
        isWarWatching = true;
    }

    //打开战盟战界面
    public void OpenFamilyWarView()
    {
        // A fid of 0 means the player has no family, so a notice is shown and the entry button is
        // refreshed instead of opening anything.
        if (FamilyModel.Instance.myFamilyInfo.fid == 0)
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240638), 2f);
            LoginView.Instance.UpdateFamilyWarBtn();
            return;
        }

        // Status 1 and 3 open the war panel, 2 re-enters the running war room and 0 shows a
        // notice; 4 and other values match no case and open nothing.
        switch (isWarOpen)
        {
            case 0:
                NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240637), 2f);
                LoginView.Instance.UpdateFamilyWarBtn();
                break;
            case 1:
            case 3 :
                FamilyWarView.Instance.OpenView();
                break;
            case 2:
                FamilyWarControl.Instance.ReEnterWarRoom();
                break;
        }
    }

    //战盟战信息
    public void FamilyWarInfoHandle(ShowGuildWarInfoMsg_2301 msg)
    {
        familyWarData.SetData(msg);

        FamilyWarView.Instance.UpdateView();
        

        // The score ranking is requested only while the panel is open; replies whose ui_type is 1
        // are routed back to FamilyWarView.
        if (FamilyWarView.Instance.isOpened)
        {
            FamilyWarControl.Instance.GetFamilyWarScoreRank(1);
        }
        // In the reward phase the rank view also opens on every info update.
        if(isWarOpen == 3)
            FamilyWarRankView.Instance.OpenView();

        
    }

    //战盟战申请列表
    public void GetApplyListHandle(GuildWarApplyListMsg_2308 msg)
    {
        // Rebuilt from scratch on each reply, so the list mirrors the latest message.
        applyList.Clear();
        for (int i = 0; i < msg.sc_apply_list.Count; i++)
        {
            WarTeamMemberData data = new WarTeamMemberData();
            data.SetData(msg.sc_apply_list[i]);
            applyList.Add(data);
        }
        FamilyWarView.Instance.UpdateApplyList();
    }

    //刷新申请数
    public void UpdateApplyInfo(int num)
    {
        applyNum = num;
        FamilyWarView.Instance.UpdateApplyView();

        // The login mark shows only when there are applications and the panel is closed: num 2
        // with the panel closed shows it, while num 2 with the panel open, or num 0, hides it.
        if (applyNum > 0 && !FamilyWarView.Instance.isOpened)
            LoginView.Instance.UpdateFamilyWarMark(true);
        else
            LoginView.Instance.UpdateFamilyWarMark(false);
    }

    //是否是我的队伍并且还没轮空
    public bool IsMyTeamRoundWin()
    {
        // True only when my team id is set, the team is found in myTeam and its status is 0. An
        // unset id, a missing team or any other status gives false, and the loop stops at the
        // first matching team.
        bool isWin = false;
        if (familyWarData.myTeamId != 0)
        {
            for (int i = 0; i < familyWarData.myTeam.Count; i++)
            {
                if (familyWarData.myTeam[i].teamId == familyWarData.myTeamId)
                {
                    if (familyWarData.myTeam[i].status == 0)
                        isWin = true;
                    break;
                }
            }
        }

        return isWin;
    }

    //是否已有战盟战队伍
    public bool IsInFamilyWar()
    {
        return familyWarData.myTeamId != 0;
    }

    //我的战盟战队伍队长名字
    public string GetMyTeamLeaderName()
    {
        // Returns an empty string when the player has no team or the team isn't listed in myTeam.
        string name = "";
        if (familyWarData.myTeamId != 0)
        {
            for (int i = 0; i < familyWarData.myTeam.Count; i++)
            {
                if (familyWarData.myTeam[i].teamId == familyWarData.myTeamId)
                {
                    name = familyWarData.myTeam[i].leaderName;
                    break;
                }
            }
        }

        return name;
    }

    //是否已经开始战盟战
    public Boolean IsFamilyWarOpen()
    {
        // Any non-zero status counts as open, including the reward phase 3 and status 4.
        bool flag = true;
        if (isWarOpen == 0)
            flag = false;

        return flag;
    }

    //展示进战倒计时界面
    public void ShowFightReadyCd(int cd, ReadyViewType type = ReadyViewType.FamilyWar)
    {
        // Both values must be stored before OpenView, because FamilyWarReadyView reads
        // warReadyCdTime when it opens and readyType when Enter is clicked.
        warReadyCdTime = cd;
        readyType = type;
        FamilyWarReadyView.Instance.OpenView();
    }

    //打开队伍界面
    public void OpenTeamView(UInt64 teamId, Boolean isMyFamily)
    {
        // Kept on the model for later reads; the request is answered through GetMemberListHandle.
        curOpenTeamId = teamId;
        curOpenTeamIsMy = isMyFamily;
        FamilyWarControl.Instance.GetWarTeamInfo(teamId);
    }
    //成员列表
    public void GetMemberListHandle(GuildWarTeamInformationMsg_2310 msg)
    {
        memberList.Clear();

        for (int i = 0; i < msg.sc_teamer.Count; i++)
        {
            WarTeamMemberData data = new WarTeamMemberData();
            // Every member gets the team id and leader taken from the message, not from its own
            // entry.
            data.SetData(msg.sc_teamer[i], msg.team_id, msg.sc_leader);
            memberList.Add(data);
        }

        // The first reply opens the team view, and later replies refresh its list in place.
        if (FamilyWarTeamView.Instance.isOpened)
            FamilyWarTeamView.Instance.UpdateList();
        else
            FamilyWarTeamView.Instance.OpenView();
    }

    //战盟战积分排名
    public void GetFamilyWarScoreRank(GuildWarRankMsg_2314 msg)
    {
        familyWarScoreRank.Clear();
        for (int i = 0; i < msg.sc_ranks.Count; i++)
        {
            FamilyWarScoreRank data = new FamilyWarScoreRank();
            data.SetData(msg.sc_ranks[i]);
            // Entries with a zero score are dropped, so the list can be shorter than sc_ranks.
            if(data.score != 0)
                familyWarScoreRank.Add(data);
        }
        // ui_type 1 refreshes the main panel, and any other value refreshes the rank view.
        if (msg.ui_type == 1)
            FamilyWarView.Instance.UpdateScoreRank();
        else
            FamilyWarRankView.Instance.UpdateRankList();
    }

    //战盟战奖励
    public void FamilyWarRewardHandle(GuildWarRewardMsg_2313 msg)
    {
        warReward.SetData(msg);
        FamilyWarRewardView.Instance.OpenView();
    }

    //战盟战排名榜
    public void GetFamilyWinRank(GuildWarRankMsg_2302 msg)
    {
        // Paged loading: first_num 1 starts a new list and any other value appends. A first page
        // of 10 followed by a second page of 10 leaves 20 entries.
        if(msg.first_num == 1)
            familyWinRank.Clear();
        for (int i = 0; i < msg.sc_ranks.Count; i++)
        {
            FamilyWarWinRank data = new FamilyWarWinRank();
            data.SetData(msg.sc_ranks[i]);
            familyWinRank.Add(data);
        }

        FamilyWarRankView.Instance.UpdateWinList();
    }

    //战盟战结算
    public void FamilyWarResultHandle(GuildWarResultBoardMsg_1427 msg)
    {
        // All three result handlers write into the same warFightResult through different SetData
        // overloads, so it holds whichever result arrived last.
        warFightResult.SetData(msg);
        FamilyWarResultView.Instance.OpenView();
    }

    //镜头树人结算
    public void TeamActResultHandle(PointFightOverInfoMsg_1432 msg)
    {
        // Snapshot of the watching state at result time; the 1427 handler leaves it unchanged.
        isWatchingTmp = WatchManager.Instance.IsWatching;
        warFightResult.SetData(msg);
        FamilyWarResultView.Instance.OpenView();
    }

    //队伍Elo结算
    public void TeamEloResultHandle(EloFightOverInfoMsg_1436 msg)
    {
        isWatchingTmp = WatchManager.Instance.IsWatching;
        warFightResult.SetData(msg);
        TeamEloResultView.Instance.OpenView();
    }

    //镜头树人战结算奖励
    public void TeamActRewardHandle(PointWarRewardMsg_1435 msg)
    {
        rewardItemId = (int)msg.sc_reward_item_id;
        rewardItemNum = msg.sc_reward_item_num;
        isRewardMax = msg.sc_time_full;
        // Refreshes whichever result view is open, or both if both are open; if neither is open,
        // the values are only stored.
        if (FamilyWarResultView.Instance.isOpened)
            FamilyWarResultView.Instance.UpdateRewardNum();

        if (TeamEloResultView.Instance.isOpened)
            TeamEloResultView.Instance.UpdateRewardNum();
    }
}
