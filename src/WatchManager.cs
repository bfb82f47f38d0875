/*
 * Holds the client's spectator state as a singleton: the watching flag, watcher counts, the target
 * room and pid, the watcher and team lists, the free-view flag, a set of muted pids, a competition
 * countdown and two red-packet queues. The constructor subscribes to the Exit_Watch and
 * Myself_Leave_Scene events, so leaving the watch is two steps: ExitWatch only sends the request,
 * and OnExitWatch does the reset when the event arrives. Free view swaps World.myself for an
 * EntityFree and later back to a fresh EntityMyself.
 */
using System;
using System.Collections.Generic;
using Com.Core;
using Com.Data;
using Com.Net;
using UnityEngine;
using DORVOZA.Common;

public class WatchManager : Singleton<WatchManager>
{
    private bool isWatching = false;

    public bool IsWatching
    {
        get { return isWatching; }
        set { isWatching = value; }
    }

    public uint WatchTotalNum { get; set; }

    public uint WatchSelfNum { get; set; }

    public string RoomId { get; set; }

    public ulong Pid { get; set; }

    public List<PWatcherInfo> Watchers { get; set; }

    public List<PGameFightRoomTeamInfo> TeamList { get; set; }

    public bool IsFreeView { get; set; }

    public byte Gender { get; set; }

    public int Score { get; set; }

    public ulong Gift { get; set; }

    public ulong oldMyselfId { get; set; }

    private HashSet<ulong> forbiddenList = new HashSet<ulong>();

    private bool tringEnterFight = false;

    private ActionFlow enterFightActions;

    public List<PWatcherInfo> RecommentWatchList;

    private uint competitionCountDown;

    private uint cmdTime;

    public bool HsaCompetition;

    public bool HasFamilyWar;

    public ProduceQueue<BroadcastRedPacketMsg_1828> BroadcastRedPacketQueue;

    /// <summary>
    /// Read once, when the singleton is constructed, and used as the timer delay that closes each
    /// broadcast red-packet popup.
    /// </summary>
    private uint redPacketShowTime = (uint) TGlobalParam.GetInt("redbag_broadcast_time");

    public ProduceQueue<RedPacketTimeData> RedPacketTimes;

    public C2SOpenRedPacketMsg_1827 RedPacketResult;

    /// <summary>
    /// Each queue gets its per-item handler here: broadcasts open RedPacketView, and timing data
    /// goes to WatchUIView.
    /// </summary>
    public WatchManager()
    {
        EventDispatcher.AddEventListener(GameEvent.Exit_Watch, OnExitWatch);
        EventDispatcher.AddEventListener(GameEvent.Myself_Leave_Scene, ClearWatchState);

        Watchers = new List<PWatcherInfo>();
        TeamList = new List<PGameFightRoomTeamInfo>();
        BroadcastRedPacketQueue = new ProduceQueue<BroadcastRedPacketMsg_1828>(HandleBroadcastRedPacket);
        RedPacketTimes = new ProduceQueue<RedPacketTimeData>(HandleRedPacketTime);
    }

    /// <summary>
    /// 开始观看成功
    /// </summary>
    public void OnJoinWatch()
    {
        // The main controls are hidden, and both lists are emptied before the watch list is
        // requested again, so entries from a previous room do not linger.
        IsWatching = true;
        Singleton<MainView>.Instance.UpdateControlActive(false);

        Watchers.Clear();
        TeamList.Clear();
        Singleton<WatchController>.Instance.Send1814_WatchList();
    }

    /// <summary>
    /// 开始观看失败
    /// </summary>
    public void OnJoinWatchFail(uint state)
    {
        // State 4 gets its own message. Any other failure shows a different one and, after a short
        // timer, refreshes WatchView if it is still open. Either way the watching flag is reset.
        if (state == 4)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240246), 2);
        }
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240269), 2);

            TimerHeap.AddTimer(100, 0, () => { if (Singleton<WatchView>.Instance.isOpened) { Singleton<WatchView>.Instance.RefreshList(); } });
        }

        IsWatching = false;
    }

    /// <summary>
    /// 退出观战
    /// </summary>
    public void ExitWatch()
    {
        Singleton<WatchController>.Instance.Send1812_ExitWatch();
    }

    /// <summary>
    /// Runs on the Exit_Watch event and does the real teardown. It leaves the fight only when the
    /// result panel is not already open, resets the "don't show again" flag of one confirm dialog,
    /// and drops any pending red-packet timings.
    /// </summary>
    private void OnExitWatch()
    {
        IsWatching = false;
        WatchSelfNum = 0;
        WatchTotalNum = 0;

        // 关闭socket连接
        World.watchSocket.Close(false);

        // 如果在房间中，退出房间
        if (!Singleton<FightModeManager>.Instance.IsFightResultPanelOpened())
        {
            Singleton<FightControl>.Instance.Send1104_LeaveFight();
        }

        Singleton<ConfirmView>.Instance.SetDontShowAgain(240841.ToString(), false);

        RedPacketTimes.Clear();
    }

    /// <summary>
    /// A lighter reset for leaving the scene: it does not leave the fight or clear red packets, and
    /// it closes the watch socket only if it is still connected.
    /// </summary>
    private void ClearWatchState()
    {
        IsWatching = false;
        WatchSelfNum = 0;
        WatchTotalNum = 0;

        if (World.watchSocket.IsConnected())
            World.watchSocket.Close(false);
    }

    public void EnterFight()
    {
        if (World.isPlayingGame)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240461), 2);
            return;
        }

        // The flow is rebuilt on every call. Once the scene is left, it asks to join the friend
        // room. If that join fails, it shows the waiting view and asks to watch the same room
        // again after a delay. ExitWatch is called last, so these steps start only after the exit
        // is under way.
        enterFightActions = new ActionFlow();

        enterFightActions.AddAction(GameEvent.Myself_Leave_Scene, () => Singleton<FriendControl>.Instance.Send1609_EnterFriendRoom(Pid, RoomId, 0));

        enterFightActions.AddAction(GameEvent.Enter_Friend_Room, () =>
        {
            if (!Singleton<FriendControl>.Instance.EnterFriendRoomSuc)
            {
                Singleton<WaitingView>.Instance.OpenView();
                //进入房间未成功，再延时2秒后，再请求观战
                TimerHeap.AddTimer(2000, 0, () =>
                {
                    Singleton<WatchController>.Instance.Send1802_Watch(RoomId, Pid);
                });
            }
        });

        ExitWatch();
    }

    /// <summary>
    /// Exact, case-sensitive name match. With duplicate names the first entry wins, and null is
    /// returned when none match.
    /// </summary>
    public PWatcherInfo GetWatcherByName(string name)
    {
        foreach (PWatcherInfo p in Watchers)
        {
            if (p.name.Equals(name))
            {
                return p;
            }
        }
        return null;
    }

    /// <summary>
    /// 设置自由观战
    /// </summary>
    public void ChangeFreeView()
    {
        // The real player id is saved only on the first switch, so a repeated call cannot
        // overwrite it with the free entity's id.
        if (!IsFreeView)
            oldMyselfId = World.myself.id;
        IsFreeView = true;
        Singleton<WatchController>.Instance.Send1818_FreeView(World.myself.posX, World.myself.posY, 1500000);
        Singleton<NotifyView>.Instance.CloseView();
        RedPacketTimes.Clear();
    }

    /// <summary>
    /// 检查自由观战
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public bool CheckFreeViewWhenStart(float x, float y)
    {
        if (!IsFreeView)
            return false;
        else
        {
            //删除旧主角，添加新主角
            SceneManager.Instance.RemoveOldMyself();
            World.myself.LeaveWorld();
            EntityFree entityFree = new EntityFree();
            entityFree.EnterWorld();
            entityFree.posX = x;
            entityFree.posY = y;
            entityFree.Pos();
            entityFree.camp = World.myself.camp;
            World.myself = entityFree;
            return true;
        }
    }

    /// <summary>
    /// 结束自由观战
    /// </summary>
    public void EndFreeView()
    {
        // 自由视角
        IsFreeView = false;
        // A brand-new EntityMyself is created instead of restoring the old one, and every other
        // entity is cleared from the scene.
        World.myself.LeaveWorld();
        World.myself = new EntityMyself();
        SceneManager.Instance.RemoveAllEntityButMyself();
    }

    /// <summary>
    /// 屏蔽玩家
    /// </summary>
    public bool IsForbidden(ulong pid)
    {
        return forbiddenList.Contains(pid);
    }

    public void AddForbiddenList(ulong pid)
    {
        forbiddenList.Add(pid);
    }

    /// <summary>
    /// Toggles mute for a pid and shows a different notice for each direction.
    /// </summary>
    public void SwitchForbidden(ulong pid)
    {
        if (forbiddenList.Contains(pid))
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241026, 2);
            forbiddenList.Remove(pid);
        }
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241025, 2);
            AddForbiddenList(pid);
        }
    }

    public void ClearForbidden()
    {
        forbiddenList.Clear();
    }



    /// <summary>
    /// A non-zero countdown gets 3 extra seconds, and the server time of the call is recorded.
    /// Example: SetCompetitionCountDown(10) at timestamp 1000 stores 13. At 1005,
    /// GetCompetitionCountDown returns 8, and at 1020 the value is clamped to 0. A zero countdown
    /// stays 0, and the getter then returns -1.
    /// </summary>
    public void SetCompetitionCountDown(uint countDown)
    {
        competitionCountDown = countDown;
        if (competitionCountDown != 0)
            competitionCountDown += 3;
        cmdTime = ServerTime.Instance.Timestamp;
    }

    public int GetCompetitionCountDown()
    {
        if (competitionCountDown == 0)
            return -1;
        int delta = (int) (competitionCountDown - (ServerTime.Instance.Timestamp - cmdTime));
        if (delta < 0)
            return 0;
        return delta;
    }

    private void HandleBroadcastRedPacket(BroadcastRedPacketMsg_1828 msg)
    {
        Singleton<RedPacketView>.Instance.Open(msg);
        // After the configured time the popup closes and End is called on the broadcast queue.
        TimerHeap.AddTimer(redPacketShowTime, 0, () => { Singleton<RedPacketView>.Instance.CloseView(); BroadcastRedPacketQueue.End(); });
    }

    private void HandleRedPacketTime(RedPacketTimeData data)
    {
        Singleton<WatchUIView>.Instance.ShowRedPacket(data);
    }

    /// <summary>
    /// msgId 8 uses a separate text key. Every other id is an offset from a base key, e.g. msgId 3
    /// reads key 240420.
    /// </summary>
    public static string GetDefaultBarrage(int msgId)
    {
        if (msgId == 8) return TLanguage.GetContent(241216);
        else return TLanguage.GetContent(240417 + msgId);
    }
}
