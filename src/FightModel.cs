/*
 * Keeps the client's match state: fight mode, room countdown, final ranking and capture-point
 * data. Network handlers feed it. UpdateRoomTimeRemain starts a once-per-second countdown in
 * OnTimer that drives MainView's clock, takes one ranking screenshot near the end and flags the
 * room as timed out. The FightRankHandle overloads turn solo or team rankings into FightRankData
 * and refresh the rank view, and PointFightInfoHandle rebuilds point data, resyncs the countdown
 * and updates the radar and kill counts.
 */
using System.Collections.Generic;
using Com.Game;
using Com.Net;
using System.IO;
using Com.Game.Data;
using Com.SDK;
using DORVOZA.Common;

public class FightModel : BaseModel<FightModel>
{
    #region 变量
    private FightMode _mode = FightMode.Free;		// 战斗模式
    /// <summary>
    /// Setting the mode also sets World.isInAIBattle, which is true only for FightMode.AI, so
    /// assign through this property rather than through _mode.
    /// </summary>
    public FightMode mode
    {
        get { return _mode; }
        set { _mode = value; World.isInAIBattle = _mode == FightMode.AI; }
    }
    public List<FightRankData> listFightRank = new List<FightRankData>();     // 最终排行
    /// <summary>
    /// Entry for the local player from the last ranking; it keeps the previous value when a new
    /// list has no matching pid.
    /// </summary>
    public FightRankData myFightRank = new FightRankData();
    /// <summary>
    /// Id of the pending countdown tick, replaced on every tick so that UpdateRoomTimeRemain can
    /// cancel the chain.
    /// </summary>
    private uint timerID;     // 战斗倒计时定时器
    private int _blueScore;	// 蓝方积分
    public int blueScore
    {
        get { return _blueScore; }
        set { _blueScore = value; }
    }
    private int _redScore;	// 红方积分
    public int redScore
    {
        get { return _redScore; }
        set { _redScore = value; }
    }

    public List<TeamPointData> listTeamPointData = new List<TeamPointData>();

    private uint _endTime;     // 离场倒计时
    public uint endTime
    {
        get { return _endTime; }
        set { _endTime = value; }
    }
    private bool _isLeaveFight;	// 离场倒计时后，关闭战斗,否则出错
    public bool isLeaveFight
    {
        get { return _isLeaveFight; }
        set { _isLeaveFight = value; }
    }
    private bool isScreenshot = false;//是否已调用截屏
    private bool _isSpeedUp = false;//是否加速状态中
    public bool isSpeedUp
    {
        get { return _isSpeedUp; }
        set { _isSpeedUp = value; }
    }

    #endregion

    #region 方法

    /// <summary>
    /// 发送一个进入战斗请求
    /// </summary>
    public void ReqStartFight(string name, int modelId, int type = 1)
    {
        // Sets the fight mode and turns off spectating before the match request goes out; type is
        // sent as a byte.
        MemoryStream stream = new MemoryStream();
        mode = (FightMode)type;
        WatchManager.Instance.IsWatching = false;
        MatchModule_11.Send_1100(stream, name, (uint)modelId, (byte)type);
    }

    /// <summary>
    /// 战斗开始
    /// </summary>
    public void UpdateFightMode(int type)
    {
        mode = (FightMode)type;

        // 更新主界面
        MainView.Instance.UpdateShowCdTime();
    }
    /// <summary>
    /// 更新房间超时倒计时
    /// </summary>
    public void UpdateRoomTimeRemain(uint time)
    {
        if (!World.IsDJVersion() && ServerTime.Instance.Timestamp < 100000)//此条件为等服务器同步时间
            return;
        endTime = time;
        World.isRoomTimeout = false;
        TimerHeap.DelTimer(timerID);
        // The subtraction is done in uint, so an endTime already in the past wraps, and the int
        // cast gives a negative value: endTime 100 with timestamp 105 gives -5, which OnTimer
        // treats as time up.
        int sec =(int)(endTime - ServerTime.Instance.Timestamp);
        // A resync with more than two seconds left allows a new screenshot; a resync within the
        // last two seconds keeps the flag, so the shot is not taken twice.
        if (sec > 2)
            isScreenshot = false;
        OnTimer(sec);
    }

    /// <summary>
    /// 倒计时定时器
    /// </summary>
    public void OnTimer(int sec)
    {
        if (sec > 0)
        {
            // Hours are dropped: 3725 seconds leaves 125 after % 3600 and shows as 02:05.
            int minute = sec % 3600 / 60;
            int second = sec % 3600 % 60;
            string time = "";
            if (sec > 30)
            {
                time = minute.ToString("d2") + ":" + second.ToString("d2");
            }
            else
            {
                // In the last 30 seconds the text is wrapped in a colour tag and the clock's alpha
                // tween is switched on.
                time = "[FF5045]" + minute.ToString("d2") + ":" + second.ToString("d2") + "[-]";                
                MainView.Instance.UpdateTweenAphalTime(true);
            }
            MainView.Instance.UpdateTimeCount(time);
            //倒计时2秒调用截屏，处理
            if (sec <= 2)
            {
                if (!isScreenshot)
                {
                    SDKManager.makeScreenshot(SDKConst.SCREENSHOT_RANK, null);
                    isScreenshot = true;
                }
            }
            // Reschedules itself one second later with one second less, so the chain runs until
            // sec reaches 0.
            sec--;
            timerID = TimerHeap.AddTimer<int>(1000, 0, OnTimer, sec);
        }
        else
        {
            // At zero or below, the clock stops at 00:00 and World.isRoomTimeout is set; in the DJ
            // version RobotManager also ends the fight.
            MainView.Instance.UpdateTimeCount("00:00");
            MainView.Instance.UpdateTweenAphalTime(false);
            TimerHeap.DelTimer(timerID);
            World.isRoomTimeout = true;

            if (World.IsDJVersion())
            {
                RobotManager.Instance.FightEnd();
            }
        }
    }
    /// <summary>
    /// 显示战斗最终排行榜
    /// </summary>
    /// <param name="listData"> 排行数据</param>
    public void FightRankHandle(List<PSnakeOverRank> listData)
    {
        // Rebuilds the list in message order and takes rank as sent; only this overload fills
        // killCandyNum.
        listFightRank.Clear();
        for (int i = 0; i < listData.Count; i++)
        {
            FightRankData v = new FightRankData();
            v.pid = listData[i].pid;
            v.name = listData[i].name;
            v.rank = listData[i].rank;
            v.lenght = listData[i].lenght;
            v.location = listData[i].location;
            v.robot = listData[i].robot;
            v.headUrl = listData[i].head_url;
            v.killNum = listData[i].kill_num;
            v.candyNum = listData[i].candy_num;
            v.flowerNum = listData[i].flower_num;
            v.killCandyNum = listData[i].kill_cany;
            v.mvp = listData[i].mvp;
            v.isLike = false;

            listFightRank.Add(v);
            if (listData[i].pid == World.myself.id)
            {
                myFightRank = v;
            }
        }
        UpdateOrOpenRankView();
    }

    /// <summary>
    /// 刷新或者打开OK排行界面
    /// </summary>
    private void UpdateOrOpenRankView()
    {
        // The rank view is always refreshed, but it is opened here only while spectating, after
        // NotifyView is closed.
        Singleton<FightRankView>.Instance.UpdateView();
        if (Singleton<WatchManager>.Instance.IsWatching)
        {
            Singleton<NotifyView>.Instance.CloseView(0);
            Singleton<FightRankView>.Instance.OpenView();
        }
    }

    /// <summary>
    /// Team ranking: every member of the i-th team gets rank i+1. Entries with pid 0 are marked as
    /// robots and given ids counting down from -1 cast to ulong, so -1 becomes 18446744073709551615
    /// and -2 one less, which keeps each robot distinct.
    /// </summary>
    public void FightRankHandle(List<PSnakeGroupOverRank> listData)
    {
        listFightRank.Clear();
        int robotID = -1;
        for (int i = 0; i < listData.Count; ++i)
        {
            for (int j = 0; j < listData[i].team_rank.Count; j++)
            {
                PSnakeGroupOverRankItem item = listData[i].team_rank[j];
                FightRankData rankData = new FightRankData();
                if (item.pid == 0)
                {
                    rankData.pid = (ulong)robotID;
                    rankData.robot = 1;
                    --robotID;
                }
                else
                {
                    rankData.pid = item.pid;
                    rankData.robot = 0;
                }
                rankData.name = item.name;
                rankData.rank = i + 1;
                rankData.lenght = item.lenght;
                rankData.location = item.location;
                rankData.teamId = item.team_id;
                rankData.headUrl = item.head_url;
                rankData.killNum = item.kill_num;
                rankData.candyNum = item.candy_num;
                rankData.flowerNum = item.flower_num;
                rankData.mvp = item.mvp;
                rankData.isLike = false;

                listFightRank.Add(rankData);
                if (rankData.pid == World.myself.id)
                {
                    myFightRank = rankData;

                }
            }
        }
        UpdateOrOpenRankView();
    }

    /// <summary>
    /// 处理热区争夺的相关数据
    /// </summary>
    /// <param name="msg"></param>
    public void PointFightInfoHandle(PointFightInfoMsg_1431 msg)
    {
        // Rebuilds point data for every point, resyncs the countdown from sc_time and pushes the
        // list to the radar.
        listTeamPointData.Clear();

        ulong myTeamId = msg.sc_my_team_id;
        for (int i = 0; i < msg.sc_point.Count; ++i)
        {
            TeamPointData data = new TeamPointData();
            data.SetData(myTeamId, msg.sc_point[i]);
            listTeamPointData.Add(data);
        }

        UpdateRoomTimeRemain(msg.sc_time);
        MainView.Instance.UpdateRaderTeamPoint(listTeamPointData);

        // 双方队伍击杀数
        uint myTeamKillNum = 0;
        uint otherTeamKillNum = 0;
        // The entry matching myTeamId is our team's count and any other is the opponent's, with
        // the last such entry kept.
        for (int i = 0; i < msg.sc_kills.Count; i++)
        {
            if (myTeamId == msg.sc_kills[i].team_id)
                myTeamKillNum = msg.sc_kills[i].kill_num;
            else
                otherTeamKillNum = msg.sc_kills[i].kill_num;
        }
        MainView.Instance.UpdateTeamKillNum(myTeamKillNum, otherTeamKillNum);
    }
    #endregion
}
