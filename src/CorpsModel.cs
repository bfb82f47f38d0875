/*
 * Keeps the client-side corps state: the player's team id, admin flag and UI state, the cached
 * team info, apply list and schedules, and the recommended and full corps lists. CorpsControl's
 * response handlers write into it, and its methods turn message lists into CorpsDataVo rows and
 * push them to the matching views. OpenMyCorpsView uses MyTeamId to choose the member view or the
 * list view. The notice and apply flags combine into the entry mark on LoginView.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Game.Data;
using Com.Net;
using DORVOZA.Common;

public class CorpsModel : BaseModel<CorpsModel>
{
    public ShowPowerTeamsInfoMsg_2406 TeamInfo;
    public List<PPowerTeamApplyPlayer> ApplyList;
    public List<CompeteSchedule> ScheduleList;
    public int MyScheduleIndex;
    public List<CorpsDataVo> recommendList;
    public List<CorpsDataVo> allCorpsList;

    private ulong _MyTeamId;
    /// <summary>
    /// 自己战团ID(0则未拥有战团)
    /// </summary>
    public ulong MyTeamId
    {
        get { return _MyTeamId; }
        set { _MyTeamId = value; }
    }

    private ulong _MyLeader;
    /// <summary>
    /// 自己战团的队长
    /// </summary>
    public ulong MyLeader
    {
        get { return _MyLeader; }
        set { _MyLeader = value; }
    }

    private bool _IsAdmin;
    /// <summary>
    /// 是否战团管理员
    /// </summary>
    public bool IsAdmin
    {
        get { return _IsAdmin; }
        set { _IsAdmin = value; }
    }

    /// <summary>
    /// 当前查看战团ID
    /// </summary>
    private ulong _curTeamId;
    public ulong curTeamId
    {
        get { return _curTeamId; }
        set { _curTeamId = value; }
    }

    private CorpsState _State;
    public CorpsState State
    {
        get { return _State; }
        set { _State = value; }
    }

    private ulong _curJoinCid;
    /// <summary>
    /// 当前加入战团输入密码的战团ID
    /// </summary>
    public ulong curJoinCid
    {
        get { return _curJoinCid; }
        set { _curJoinCid = value; }
    }

    public bool isNoticeMark = false;
    public bool isApplyMark = false;

    private int _corpsTeamCount;
    public int corpsTeamCount
    {
        get { return _corpsTeamCount; }
        set { _corpsTeamCount = value; }
    }

    public CorpsModel()
    {
        // Both lists are created here, so the handlers can Clear and Add without null checks.
        recommendList = new List<CorpsDataVo>();
        allCorpsList = new List<CorpsDataVo>();
    }

    /// <summary>
    /// 打开我的战团界面
    /// </summary>
    public void OpenMyCorpsView()
    {
        // A team id of 0 means no team, so the list view opens instead; either way a tips request
        // follows.
        if (MyTeamId != 0)
        {
            // curTeamId is set before OpenView, so it already names the player's team when the
            // member view opens.
            curTeamId = MyTeamId;
            Singleton<CorpsMemberView>.Instance.OpenView();
        }
        else
        {
            Singleton<CorpsListView>.Instance.OpenView();
        }
        Singleton<CorpsControl>.Instance.Send2419_GetCorpsTips();
    }

    public void OpenOtherCorpsView(ulong cid)
    {
        curTeamId = cid;
        Singleton<CorpsMemberView>.Instance.OpenView();
    }

    /// <summary>
    /// 接收推荐战团列表
    /// </summary>
    public void GetCorpsListHandle(ShowRecommendsPowerTeamMsg_2409 msg)
    {
        // Each response replaces the recommend list in full and stores the total team count.
        recommendList.Clear();
        corpsTeamCount = msg.sc_all_team_num;
        var pids = new List<ulong>();
        for (int i = 0; i < msg.sc_list.Count; i++)
        {
            var vo = new CorpsDataVo();
            vo.SetData(msg.sc_list[i]);
            pids.Add(vo.pid);
            recommendList.Add(vo);
        }
        // pids holds the leader ids in the same order as the rows.
        Singleton<CorpsListView>.Instance.UpdateList(recommendList, pids);
        Singleton<CorpsListView>.Instance.UpdateNearMatchTime(msg.sc_latest_start_tick);
    }

    /// <summary>
    /// 搜索战团结果
    /// </summary>
    public void SearchCorpsHandle(FindPowerTeamMsg_2408 msg)
    {
        var vo = new CorpsDataVo();
        vo.SetData(msg);
        Singleton<CorpsSearchView>.Instance.UpdateView(vo);
    }

    /// <summary>
    /// 选手出战状态
    /// </summary>
    public void UpdateFightMember(ulong pid, byte isFight)
    {
        // Without cached team info the update is dropped and the view is not refreshed; if the pid
        // is not found, the view is still refreshed.
        if (TeamInfo == null) return;
        for (int i = 0; i < TeamInfo.sc_player_list.Count; i++)
        {
            if (TeamInfo.sc_player_list[i].pid == pid)
            {
                TeamInfo.sc_player_list[i].is_fight = isFight;
                break;
            }
        }
        Singleton<CorpsMemberView>.Instance.OnGetTeamInfo();
    }

    /// <summary>
    /// 线上状态改变
    /// </summary>
    public void UpdateOnline(ulong pid, byte isOnline)
    {
        if (TeamInfo == null) return;
        for (int i = 0; i < TeamInfo.sc_player_list.Count; i++)
        {
            if (TeamInfo.sc_player_list[i].pid == pid)
            {
                TeamInfo.sc_player_list[i].is_online = isOnline;
                break;
            }
        }
        Singleton<CorpsMemberView>.Instance.OnGetTeamInfo();
    }

    /// <summary>
    /// 点击推荐或搜索加入有密码的战团
    /// </summary>
    public void ShowJoinPassword(ulong cid)
    {
        curJoinCid = cid;
        Singleton<CorpsJoinPwView>.Instance.OpenView();
    }

    /// <summary>
    /// 打开战团排行
    /// </summary>
    public void OpenMatchCorpsView(int index)
    {
        Singleton<CorpsRankView>.Instance.OpenView();
        Singleton<CorpsControl>.Instance.Send2417_GetMatchCorpsList(index);
    }

    public void GetMatchCorpsList(ShowScheduleTeamListMsg_2417 msg)
    {
        var temp = new List<CorpsDataVo>();
        for (int i = 0; i < msg.sc_list.Count; i++)
        {
            var b = new CorpsDataVo();
            // rank follows the server's order, starting at 1.
            b.rank = i + 1;
            b.SetData(msg.sc_list[i]);
            temp.Add(b);
        }
        if (Singleton<CorpsRankView>.Instance.isOpened) Singleton<CorpsRankView>.Instance.UpdateList(temp);
    }

    public void GetAllListResp(ShowAllPowerTeamMsg_2418 msg)
    {
        // first_num of 1 starts a new listing and clears the old rows; any other value appends, so
        // paging builds the list up. pids carries only the new page's leaders.
        if (msg.first_num == 1) allCorpsList.Clear();
        var pids = new List<ulong>();
        for(int i = 0; i < msg.sc_list.Count; i++)
        {
            var vo = new CorpsDataVo();
            vo.SetData(msg.sc_list[i]);
            allCorpsList.Add(vo);
            pids.Add(vo.pid);
        }
        Singleton<CorpsAllView>.Instance.UpdateList(allCorpsList, pids);
    }

    public void UpdateNoticeMark(bool isShow)
    {
        isNoticeMark = isShow;
        UpdateEnterMark();
    }

    public void UpdateApplyMark(bool isShow)
    {
        isApplyMark = isShow;
        UpdateEnterMark();
        Singleton<CorpsMemberView>.Instance.UpdateApplyMark();
    }

    public void UpdateEnterMark()
    {
        // The entry mark shows while either flag is set.
        if (isNoticeMark || isApplyMark) Singleton<LoginView>.Instance.UpdateCorpsMark(true);
        else Singleton<LoginView>.Instance.UpdateCorpsMark(false);
    }

    public CompeteSchedule GetCSDataByIndex(int index)
    {
        // If no schedule has the index, a new empty CompeteSchedule is returned instead of null;
        // ScheduleList must already be filled by the 2416 response.
        var temp = new CompeteSchedule();
        for (int i = 0; i < ScheduleList.Count; i++)
        {
            if (ScheduleList[i].compete_idx == index)
            {
                temp = ScheduleList[i];
                break;
            }
        }

        return temp;
    }
}
