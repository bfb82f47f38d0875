/*
 * Runs the client side of a fight, from matchmaking through spawning, moving, dying and reliving
 * to leaving and results. Outgoing requests are sent through MatchModule_11 and SnakeModule_14,
 * with positions and facings multiplied by 100 into integers. Incoming commands are decoded into
 * message objects and passed on to World.myself, SceneManager, the models and the views. In an AI
 * battle (World.isInAIBattle), several requests are handled locally through RobotManager or
 * SceneManager and never reach the server. State shared between handlers includes deadMsgDic,
 * which holds a 1414 death notice until SnakeDead consumes it, and isReliving, which a relive
 * request sets and a 1415 reply or a 1200 ms timer clears.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Com.Core;
using Com.Data;
using Com.Net;
using Com.SDK;
using DORVOZA.Common;

/// <summary>
/// Other code reaches this control as Singleton&lt;FightControl&gt;.Instance, as the relive and
/// leave callbacks below show.
/// </summary>
public class FightControl : BaseControl<FightControl>
{
    /// <summary>
    /// Match type from the last Send1116_TeamEloMatch call, so Send1117_TeamEloCancel cancels the
    /// same type. It is 0 until a match has been requested.
    /// </summary>
    private byte teamEloType;
    /// <summary>
    /// Timer that clears isReliving 1200 ms after my relive request. It is deleted before each new
    /// request and when the 1415 reply arrives.
    /// </summary>
    private uint reliveTimerId;
    /// <summary>
    /// Becomes true on the first 1410 that initializes myself, so the SDK enter-game and role-level
    /// logs run at most once for this control.
    /// </summary>
    private bool hasInitedMyself;
    /// <summary>
    /// Scene id of myself at the last 1410. A different id means a new entity must replace the old
    /// one. It is reset to 0 when a free-view start skips initialization, which forces the next
    /// 1410 to re-add myself.
    /// </summary>
    private ulong oldMyselfId;
    /// <summary>
    /// Id of the 3 s timer started by CheckCode1213. Send1415_ReqRelive and Rece1415_SnakeRelive
    /// delete it.
    /// </summary>
    private uint checkCode1213TimerId;
    /// <summary>
    /// Once true, CheckCode1214 returns at once. Nothing in this class sets it back, so code 1214
    /// is uploaded at most once per instance.
    /// </summary>
    private bool isUpload1214;
    /// <summary>
    /// Id of the 2 s timer started by CheckCode1214. Rece1415_SnakeRelive deletes it.
    /// </summary>
    private uint checkCode1214TimerId;
    private uint checkInitedSnakeTimerId;

    /// <summary>
    /// Maps each server command number to its handler. Handlers tagged with ListenCmd (1116, 1117,
    /// 1436, 1451) are not in this list.
    /// </summary>
    protected override void NetListener()
    {
        // The base registrations run first, and InitCmdAttributes runs after the explicit ones.
        base.NetListener();
        Com.Net.NetManager.Instance.AddCmd(1100, Rece1100_MatchStart);
        Com.Net.NetManager.Instance.AddCmd(1101, Rece1101_EnterScene);
        Com.Net.NetManager.Instance.AddCmd(1104, Rece1104_MyselfLeaveFight);
        Com.Net.NetManager.Instance.AddCmd(1105, Rece1105_ReenterFightRoom);
        Com.Net.NetManager.Instance.AddCmd(1112, Rece1112_TeamActivityMatch);
        Com.Net.NetManager.Instance.AddCmd(1113, Rece1113_TeamActivityCancel);
        Com.Net.NetManager.Instance.AddCmd(1114, Rece1114_FightReadyCd);
        Com.Net.NetManager.Instance.AddCmd(1115, Rece1115_ReportPlayer);
        Com.Net.NetManager.Instance.AddCmd(1302, Rece1302_InformationBroadcast);
        Com.Net.NetManager.Instance.AddCmd(1303, Rece1303_Notice);
        Com.Net.NetManager.Instance.AddCmd(1304, Rece1304_TodayBest);
        Com.Net.NetManager.Instance.AddCmd(1400, Rece1400_SnakeEnter);
        Com.Net.NetManager.Instance.AddCmd(1401, Rece1401_SnakeLeave);
        Com.Net.NetManager.Instance.AddCmd(1404, Rece1404_SnakeTeleport);
        Com.Net.NetManager.Instance.AddCmd(1406, Rece1406_SnakeTryEatLight);
        Com.Net.NetManager.Instance.AddCmd(1407, Rece1407_SnakeSpeedUp);
        Com.Net.NetManager.Instance.AddCmd(1405, Rece1405_SnakeAttrUpdate);
        Com.Net.NetManager.Instance.AddCmd(1410, Rece1410_PlayerBaseInfo);
        Com.Net.NetManager.Instance.AddCmd(1411, Rece1411_PlayerRank);
        Com.Net.NetManager.Instance.AddCmd(1412, Rece1412_FightResultRank);
        Com.Net.NetManager.Instance.AddCmd(1414, Rece1414_AlterDead);
        Com.Net.NetManager.Instance.AddCmd(1415, Rece1415_SnakeRelive);
        Com.Net.NetManager.Instance.AddCmd(1416, Rece1416_SnakeMoveToTarget);
        Com.Net.NetManager.Instance.AddCmd(1418, Rece1418_SnakeDeadBroadcast);
        Com.Net.NetManager.Instance.AddCmd(1420, Rece1420_SnakePosSync);
        Com.Net.NetManager.Instance.AddCmd(1421, Rece1421_RoomTimeRemain);
        Com.Net.NetManager.Instance.AddCmd(1422, Rece1422_GroupRank);
        Com.Net.NetManager.Instance.AddCmd(1423, Rece1423_GroupOverRank);
        Com.Net.NetManager.Instance.AddCmd(1425, Rece1425_TeamPoint);
        Com.Net.NetManager.Instance.AddCmd(1426, Rece1426_FamilyWarFightingScore);
        Com.Net.NetManager.Instance.AddCmd(1427, Rece1427_FamilyWarFightResult);
        Com.Net.NetManager.Instance.AddCmd(1428, Rece1428_AllSnakeMove);
        Com.Net.NetManager.Instance.AddCmd(1430, Rece1430_AlterSnakeDeadState);
        Com.Net.NetManager.Instance.AddCmd(1431, Rece1431_TeamActivityPointInfo);
        Com.Net.NetManager.Instance.AddCmd(1432, Rece1432_TeamActivityResult);
        Com.Net.NetManager.Instance.AddCmd(1433, Rece1433_TeamAssemble);
        Com.Net.NetManager.Instance.AddCmd(1435, Rece1435_TeamActivityReward);
        InitCmdAttributes();
    }

    #region 发送消息

    /// <summary>
    /// 离开战斗
    /// </summary>
    public void Send1104_LeaveFight()
    {
        // Seconds since the battle timer started, truncated to int. For example, a start at 100.0
        // and a current time of 163.7 adds 63 to SettingCfg.playTime.
        int fightPlayTime = (int)(Time.realtimeSinceStartup - World.startABattleTime);
        SettingCfg.playTime += fightPlayTime;

        // An AI battle has no server round trip: the best length is recorded, kills are reset, and
        // the local leave path runs with its default result of 1 before every other entity is
        // removed.
        if (World.isInAIBattle)
        {
            Singleton<RobotManager>.Instance.UpdateBestLength(World.myself.statLength);

            World.myself.killNum = 0;
            MyselfLeaveFight();
            SceneManager.Instance.RemoveAllEntityButMyself();
            return;
        }

        // Online, this only sends the request. The actual teardown happens when the 1104 reply
        // reaches Rece1104_MyselfLeaveFight.
        MemoryStream stream = new MemoryStream();
        MatchModule_11.Send_1104(stream);
    }


    /// <summary>
    /// 请求战场规则匹配
    /// </summary>
    public void Send1112_TeamActivityMatch()
    {
        // The server's answer arrives as 1112 and is handled by Rece1112_TeamActivityMatch.
        MemoryStream stream = new MemoryStream();
        MatchModule_11.Send_1112(stream);
    }


    /// <summary>
    /// 取消战场规则匹配
    /// </summary>
    public void Send1113_TeamActivityCancel()
    {
        // The server's answer arrives as 1113 and is handled by Rece1113_TeamActivityCancel.
        MemoryStream stream = new MemoryStream();
        MatchModule_11.Send_1113(stream);
    }

    /// <summary>
    /// 举报玩家
    /// </summary>
    /// <param name="pid">玩家PID</param>
    /// <param name="action">行动(1:发送聊天记录;2:将该玩家屏蔽)</param>
    public void Send1115_ReportPlayer(ulong pid, int action)
    {
        // A waiting overlay opens before the request goes out. The 1115 reply is handed to
        // ReportModel.ReportPlayerHandle.
        Singleton<WaitingView>.Instance.OpenView();

        MemoryStream stream = new MemoryStream();
        // action is narrowed to a byte, so only values 0 to 255 survive on the wire.
        MatchModule_11.Send_1115(stream, pid, (byte)action);
    }

    /// <summary>
    /// 组队匹配
    /// </summary>
    /// <param name="type">1.团队竞赛（淘汰赛）2.团队竞赛（决赛）</param>
    public void Send1116_TeamEloMatch(byte type)
    {
        // The type is stored after sending so that a later cancel reuses it.
        MatchModule_11.Send_1116(new MemoryStream(), type);
        teamEloType = type;
    }

    [ListenCmd(1116)]
    private void Rece1116_TeamEloMatch(INetData data)
    {
        ELOWarMatchMsg_1116 rece = new ELOWarMatchMsg_1116(data);
        OutLog.Debug(this, rece);

        // Result 0 shows the ready state on TeamEloView and TeamView, but only on those currently
        // open. Result 1 shows a notice. Any other result is ignored.
        if (rece.sc_result == 0)
        {
            if (Singleton<TeamEloView>.Instance.isOpened) Singleton<TeamEloView>.Instance.ShowTeamReady(true);
            if (Singleton<TeamView>.Instance.isOpened) Singleton<TeamView>.Instance.ShowTeamReady(true);
        }
        else if (rece.sc_result == 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240798);
        }
    }

    public void Send1117_TeamEloCancel()
    {
        OutLog.Debug(this, teamEloType);
        // Sends the stored teamEloType rather than taking a parameter.
        MatchModule_11.Send_1117(new MemoryStream(), teamEloType);
    }

    [ListenCmd(1117)]
    private void Rece1117_TeamEloCancel(INetData data)
    {
        ELOWarCancelMatchMsg_1117 rece = new ELOWarCancelMatchMsg_1117(data);
        OutLog.Debug(this, rece);

        // The ready state is cleared on both views whatever the result. Results 1 and 2 then show
        // different notices.
        if (Singleton<TeamEloView>.Instance.isOpened) Singleton<TeamEloView>.Instance.ShowTeamReady(false);
        if (Singleton<TeamView>.Instance.isOpened) Singleton<TeamView>.Instance.ShowTeamReady(false);
        if (rece.sc_result == 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240798);
        }
        else if (rece.sc_result == 2)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240784);
        }
    }

    /// <summary>
    /// 吞噬虫虫对象
    /// </summary>
    /// <param name="snakeId">虫虫ID</param>
    /// <param name="eatList">吞噬的虫虫ID列表</param>
    public void Send1406_SnakeEat(ulong snakeId, List<ushort> eatList)
    {
        SnakeModule_14.Send_1406(new MemoryStream(), eatList);
    }

    /// <summary>
    /// 虫虫进入全速状态
    /// </summary>
    /// <param name="snakeId">虫虫ID</param>
    /// <param name="isUp">是否加速</param>
    public void Send1407_SnakeSpeedUp(ulong snakeId, bool isUp)
    {
        // In an AI battle the speed change is applied to the local entity directly.
        if (World.isInAIBattle)
        {
            SceneManager.Instance.PlayerSpeedUp(snakeId, isUp);
            return;
        }

        // type 0：能量激活 1：能量激活结束
        SnakeModule_14.Send_1407(new MemoryStream(), isUp ? (byte)0 : (byte)1);
    }

    /// <summary>
    /// 发送碰撞事件
    /// </summary>
    /// <param name="snakeId">碰撞的虫虫</param>
    /// <param name="killId">击杀了谁</param>
    public void Send1408_SyncSnakeCollision(ulong snakeId, ulong killId)
    {
        // Play time is added only when my own snake collides. This happens before the AI branch,
        // so it counts in both modes. The timer restarts on the next relive request.
        if (snakeId == World.myself.sceneId)
        {
            int fightPlayTime = (int)(Time.realtimeSinceStartup - World.startABattleTime);
            SettingCfg.playTime += fightPlayTime;
        }

        if (World.isInAIBattle)
        {
            Singleton<RobotManager>.Instance.RobotDead(snakeId, killId);
            return;
        }
        if (snakeId == World.myself.sceneId) World.myCollidedSnakeId = killId;
        SnakeModule_14.Send_1408(new MemoryStream(), (ushort)snakeId, (ushort)killId);
    }

    /// <summary>
    /// 虫虫转向
    /// </summary>
    /// <param name="snakeId">虫虫ID</param>
    /// <param name="destFace">最终朝向</param>
    public void Send1409_SnakeTurn(ulong snakeId, int destFace)
    {
        if (World.isInAIBattle)
        {
            // In an AI battle the target facing goes to the controller, which steers locally.
            World.myself.controller.destAiFace = destFace;
            return;
        }

        // The facing is scaled by 100 into a ushort, so 123 becomes 12300. The facing must lie
        // between 0 and 655 to fit.
        ushort face = (ushort)(destFace * 100);
        SnakeModule_14.Send_1409(new MemoryStream(), face);
    }

    /// <summary>
    /// 创建机器人
    /// </summary>
    /// <param name="count">机器人数量</param>
    public void Send1413_CreateRobot(byte count)
    {
        // Asks the server for count robots, from 0 to 255.
        SnakeModule_14.Send_1413(new MemoryStream(), count);
    }

    /// <summary>
    /// True from my relive request until the 1415 reply or the 1200 ms timer. While it is true,
    /// Rece1430_AlterSnakeDeadState does not show the hit-wall end view.
    /// </summary>
    private bool isReliving = false;

    /// <summary>
    /// 请求复活
    /// </summary>
    /// <param name="snakeId">虫虫ID</param>
    public void Send1415_ReqRelive(ulong snakeId)
    {
        // Restarts the battle clock for the new life, before the AI or online branch.
        World.startABattleTime = Time.realtimeSinceStartup;
        if (World.isInAIBattle)
        {
            // In an AI battle RobotManager rebuilds myself and keeps the total kill count. No
            // request is sent.
            Singleton<RobotManager>.Instance.InitMyself(World.myself.totalKillNum);
            return;
        }

        // Only a request for my own pid sets the relive flags. isClickRelive stops a pending 1213
        // check from uploading, and that check's timer is deleted as well.
        if (snakeId == World.pid)
        {
            isClickRelive = true;
            isReliving = true;
            TimerHeap.DelTimer(checkCode1213TimerId);
            // The previous fallback timer is deleted first, so at most one is pending.
            TimerHeap.DelTimer(reliveTimerId);
            // If no 1415 reply has cleared isReliving within 1200 ms, this callback clears it so
            // that 1430 end views can appear again.
            reliveTimerId = TimerHeap.AddTimer(1200, 0, () =>
                {
                    isReliving = false;
                });
        }

        SnakeModule_14.Send_1415(new MemoryStream());
    }

    /// <summary>
    /// 虫虫移动请求
    /// </summary>
    /// <param name="snake">虫虫</param>
    /// <param name="destFace">方向</param>
    /// <param name="targetPos">目的位置</param>
    /// <param name="tick">频率</param>
    public void Send1416_ReqMove(EntitySnake snake, float destFace, Vector2 targetPos, ulong tick)
    {
        // raise 1558: 对齐最大浮点精度
        ushort face = (ushort)(destFace * 100);
        short tar_x = (short)(targetPos.x * 100);    // * 10000 ~ 12000
        short tar_y = (short)(targetPos.y * 100);    // * 10000 ~ 12000
        // Coordinates are scaled by 100 into shorts, so x = 37.256 becomes 3725. Each coordinate
        // must stay below 327.67 in magnitude. The snake id is truncated to ushort.
        SnakeModule_14.Send_1416(new MemoryStream(), (ushort)snake.id, tar_x, tar_y, face);
    }

    public void Send1417_SyncHeadPos(ulong snakeId, float x, float y, int nodeNum, int face)
    {
        // Uses the same scale-by-100 encoding as Send1416_ReqMove. The facing goes into a ushort
        // and the node count into a byte, from 0 to 255.
        short tar_x = (short)(x * 100);
        short tar_y = (short)(y * 100);
        SnakeModule_14.Send_1417(new MemoryStream(), (ushort)snakeId, tar_x, tar_y, (ushort)(face * 100), (byte)nodeNum);
    }

    /// <summary>
    /// 发送身体列表（目前小虫虫会用到）
    /// </summary>
    /// <param name="list"></param>
    public void Send1419_SyncNodeList(List<PSnakeNode> list)
    {
        // A null or empty list sends nothing.
        if (list == null || list.Count <= 0) return;
        SnakeModule_14.Send_1419(new MemoryStream(), list);
    }

    /// <summary>
    /// 集合号令
    /// </summary>
    public void Send1433_TeamAssemble()
    {
        SnakeModule_14.Send_1433(new MemoryStream());
    }

    /// <summary>
    /// 在战场界面，每5s执行一次，感觉此界面是否弹出
    /// </summary>
    public void Send1434_FightHeartbeat()
    {
        SnakeModule_14.Send_1434(new MemoryStream());
    }

    #endregion

    #region 接收消息

    /// <summary>
    /// 匹配开始
    /// </summary>
    private void Rece1100_MatchStart(INetData data)
    {
        // sc_waiting is signed. A negative value is an error code, while non-negative values only
        // update the match display.
        MatchStartMsg_1100 rece = new MatchStartMsg_1100(data);

        sbyte fightCount = rece.sc_waiting;

        // The team time limit is checked first. When it applies, the limit is notified and
        // ShowMatch is not called.
        if (Singleton<FightModeManager>.Instance.CheckTeamTimeLimit(fightCount))
        {
            Singleton<FightModeManager>.Instance.NotifyTeamTimeLimit();
            Singleton<WaitingView>.Instance.CloseView();
        }
        else
        {
            // ShowMatch receives the value even when it is negative. The negative branch then
            // closes the waiting view.
            Singleton<LoginView>.Instance.ShowMatch(fightCount);
            if (fightCount < 0)
            {
                Singleton<WaitingView>.Instance.CloseView();
                // Codes -1 to -4 each map to their own message. Any other negative value only
                // closes the waiting view.
                if (fightCount == -1) Singleton<NotifyView>.Instance.ShowMiddleAutoClose("重复匹配");
                else if (fightCount == -2) Singleton<NotifyView>.Instance.ShowMiddleAutoClose("匹配失败");
                else if (fightCount == -3) Singleton<NotifyView>.Instance.ShowMiddleAutoClose("当前时段竞技未开启哟");
                else if (fightCount == -4) Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(230102));
            }
        }
    }

    /// <summary>
    /// 玩家进入游戏场景
    /// </summary>
    private void Rece1101_EnterScene(INetData data)
    {
        TellPlayerEnterSceneMsg_1101 rece = new TellPlayerEnterSceneMsg_1101(data);
        OutLog.Debug(this, rece.ToString());
        // Puts myself at the server spawn point and marks it alive before the map loads.
        World.myself.posX = rece.sc_x;
        World.myself.posY = rece.sc_y;
        World.myself.Pos();
        World.myself.isDead = false;

        // The fight mode comes from the room type before the watch check and the map load.
        Singleton<FightModel>.Instance.UpdateFightMode(rece.sc_room_type);

        // A watch flag of 1 joins as a spectator. Any other value clears IsWatching.
        if (rece.sc_watch == 1)
        {
            Singleton<WatchManager>.Instance.OnJoinWatch();
            Singleton<WaitingView>.Instance.CloseView();
        }
        else
        {
            Singleton<WatchManager>.Instance.IsWatching = false;
        }
        SceneManager.Instance.LoadMap((int)rece.sc_map_id);

        // isPlayingGame is true only when sc_game is 1.
        World.isPlayingGame = rece.sc_game == 1;
    }
    

    /// <summary>
    /// 我方虫虫离开战斗
    /// </summary>
    private void Rece1104_MyselfLeaveFight(INetData data)
    {
        LeaveFightMsg_1104 rece = new LeaveFightMsg_1104(data);
        // The server result drives the branches in MyselfLeaveFight.
        MyselfLeaveFight(rece.sc_result);
    }
    /// <summary>
    /// The result decides how much is torn down. Any value above 0 sets isLeaveFight, 1 does the
    /// full teardown, and -1 keeps the map loaded. For example, 0 only closes the confirm and
    /// notify views and leaves the map. The AI path calls this without an argument, so it uses 1.
    /// </summary>
    private void MyselfLeaveFight(int result = 1)
    {
        Singleton<FightModel>.Instance.isLeaveFight = result > 0;

        if (result == 1)
        {
            Singleton<SpriteManager>.Instance.ClearSnakeSprite();

            // The mode is read before being reset to Free, so the Return_LoginView event carries
            // the mode that was just left.
            FightMode fightMode = Singleton<FightModel>.Instance.mode;

            World.isInBattle = false;
            Singleton<FightModel>.Instance.mode = FightMode.Free;
            ViewManager.CloseAllView();

            EventDispatcher.TriggerEvent(GameEvent.Scene_Leave);

            if (Singleton<WatchManager>.Instance.IsFreeView) Singleton<WatchManager>.Instance.EndFreeView();

            // A judge returns to the watch view. Everyone else returns to the login view, and the
            // event is raised with the previous mode.
            if (World.IsJudge)
            {
                if (!Singleton<WatchView>.Instance.isOpened)
                {
                    Singleton<WatchView>.Instance.OpenView();
                }
            }
            else
            {
                if (!Singleton<LoginView>.Instance.isOpened)
                {
                    Singleton<LoginView>.Instance.OpenView();
                }
                EventDispatcher.TriggerEvent<FightMode>(GameEvent.Return_LoginView, fightMode);
            }
            // Sends a 1014 message-cache request with the Fight type and an empty string.
            Singleton<LoginControl>.Instance.Send1014_MessageCacheMsg(MessageCacheType.Fight, "");
            Singleton<WatchManager>.Instance.ClearForbidden();
        }
        // These two views close for every result, including -1.
        Singleton<ConfirmView>.Instance.CloseView();
        Singleton<NotifyView>.Instance.HideMiddle();

		// raise 2446
		// 进入战斗界面进行重连，不显示战斗地图
		if (result != -1)
        {
            SceneManager.Instance.LeaveMap();
            EventDispatcher.TriggerEvent(GameEvent.Myself_Leave_Scene);
        }
    }

    /// <summary>
    /// 提示客户端重连进场景
    /// 特殊处理，屏蔽打开android 界面的返回操作，加载完成后打开屏蔽
    /// </summary>
    private void Rece1105_ReenterFightRoom(INetData data)
    {
        // The reconnect request 1105 goes out only when the Sure button is pressed. The cancel
        // callback is null.
        Singleton<ConfirmView>.Instance.ShowSureCancel(230404, ConfirmBtnType.Sure, () => {
            MatchModule_11.Send_1105(new MemoryStream());
        }, ConfirmBtnType.Cancel, null, true, false);
    } 

    /// <summary>
    /// 战场规则配对
    /// </summary>
    private void Rece1112_TeamActivityMatch(INetData data)
    {
        // Result 0 shows the ready state on TeamView without checking whether it is open, unlike
        // the 1116 handler. Result 1 shows a notice.
        PointWarMatchMsg_1112 rece = new PointWarMatchMsg_1112(data);
        OutLog.Debug(this, rece);

        if (rece.sc_result == 0)
        {
            Singleton<TeamView>.Instance.ShowTeamReady(true);
        }
        else if (rece.sc_result == 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240798);
        }
    }

    /// <summary>
    /// 取消战场规则配对
    /// </summary>
    private void Rece1113_TeamActivityCancel(INetData data)
    {
        PointWarCancelMatchMsg_1113 rece = new PointWarCancelMatchMsg_1113(data);
        // The ready state is cleared whatever the result.
        Singleton<TeamView>.Instance.ShowTeamReady(false);
        if (rece.sc_result == 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240798);
        }
        else if (rece.sc_result == 2)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240784);
        }
    }

    /// <summary>
    /// 准备倒计时
    /// </summary>
    private void Rece1114_FightReadyCd(INetData data)
    {
        WarCountDownMsg_1114 rece = new WarCountDownMsg_1114(data);
        // The countdown closes the team ready state and starts the family-war ready countdown with
        // sc_count_down.
        Singleton<TeamView>.Instance.ShowTeamReady(false);
        Singleton<FamilyWarModel>.Instance.ShowFightReadyCd(rece.sc_count_down, ReadyViewType.FamilyWar);
    }

    /// <summary>
    /// 举报结果
    /// </summary>
    private void Rece1115_ReportPlayer(INetData data)
    {
        ReportPlayerMsg_1115 rece = new ReportPlayerMsg_1115(data);
        OutLog.Debug(this, rece);
        // The result is passed to ReportModel unchanged.
        Singleton<ReportModel>.Instance.ReportPlayerHandle(rece);
    }


    /// <summary>
    /// One instance is reused for every 1302 packet and refilled by Read, so its fields hold only
    /// the latest packet.
    /// </summary>
    InformationBroadcastMsg_1302 msg1302 = new InformationBroadcastMsg_1302();
    /// <summary>
    /// 信息播放
    /// </summary>
    private void Rece1302_InformationBroadcast(INetData data)
    {
        msg1302.Read(data.GetMemoryStream());
        // Type 2 passes only the first content string, so sc_content needs at least one element.
        // Other types format the language entry with all the content strings.
        if (msg1302.sc_type == 2)
        {
            Singleton<MainView>.Instance.ShowBeauty(msg1302.sc_chiness_id, msg1302.sc_content[0]);
        }
        else
        {
            string content = TLanguage.GetContent((int)msg1302.sc_chiness_id, msg1302.sc_content.ToArray());
            Singleton<NotifyView>.Instance.ShowFlow(content);
        }
    }

    NewsBroadcastMsg_1303 msg1303 = new NewsBroadcastMsg_1303();
    /// <summary>
    /// 新闻播放
    /// </summary>
    private void Rece1303_Notice(INetData data)
    {
        msg1303.Read(data.GetMemoryStream());
        // Content split on '#' into three or more parts reads as version, mode and so on, with the
        // text last. For example, in "1.2.0#0#Hi" only "Hi" is shown. Mode "0" skips the notice
        // when the local version is newer than the target, and any other mode skips it when the
        // local version is older. With fewer parts, the whole string is shown.
        string[] valueList = msg1303.sc_content.Split('#');
        string content = msg1303.sc_content; 
        if (valueList != null && valueList.Length >= 3)
        {
            content = valueList[valueList.Length - 1];
            string targetVersion = valueList[0];
            bool isHeight = valueList[1] == "0";
            if (isHeight)
            {
                if (ClientUpdate.ParserVersion(Application.version, targetVersion) > 0) return; //本机版本大于公告版本，不再弹出
            }
            else
            {
                if (ClientUpdate.ParserVersion(Application.version, targetVersion) < 0) return; //本机版本小于公告版本，不再弹出
            }
        }

        // Type 3 shows nothing. Type 4 formats its text from the raw sc_content split on ';', not
        // the '#'-trimmed text. Type 5 ignores the content. Unknown types do nothing.
        switch (msg1303.sc_type)
        {
            case 1:
                Singleton<ConfirmView>.Instance.ShowSure(content);
                break;
            case 2:
                Singleton<NoticeTickerView>.Instance.OpenView(0, () => { Singleton<NoticeTickerView>.Instance.UpdateNotice(content); });//游戏加载跑马灯
                break;
            case 3:
                break;
            case 4:
                string[] strArr = msg1303.sc_content.Split(';');
                Singleton<BeautyModel>.Instance.ShowTopNotice(string.Format(TLanguage.GetContent(241182), strArr), 1);//匹配跑马灯
                break;
            case 5:
                Singleton<BeautyModel>.Instance.ShowTopNotice(TLanguage.GetContent(241193), 0);//anr
                break;
        }
    }

    /// <summary>
    /// 今日最佳
    /// </summary>
    private void Rece1304_TodayBest(INetData data)
    {
        TodayBestMsg_1304 rece = new TodayBestMsg_1304(data);

        // Each field exists in two forms, today's best and the survival best.
        Singleton<LoginModel>.Instance.todayBestName = rece.sc_role;
        Singleton<LoginModel>.Instance.lmtBestName = rece.sc_survival_role;

        Singleton<LoginModel>.Instance.todayBestLength = (int)rece.sc_len;
        Singleton<LoginModel>.Instance.lmtBestLength = (int)rece.sc_survival_len;

        Singleton<LoginModel>.Instance.todayBestPid = rece.sc_pid;
        Singleton<LoginModel>.Instance.lmtBestPid = rece.sc_survival_pid;
        // The main view refreshes only if it is open, but the robot best-length cache is always
        // checked afterwards.
        if (Singleton<MainView>.Instance.isOpened)
        {
            Singleton<MainView>.Instance.UpdateTodayBest();
        }

        Singleton<RobotManager>.Instance.CheckUpdateCacheBestLength();
    }

    /// <summary>
    /// 通知虫虫进入场景：自动添加
    /// </summary>
    SnakeObjectEnterSceneMsg_1400 msg1400 = new SnakeObjectEnterSceneMsg_1400();

    /// <summary>
    /// 通知虫虫进入场景：自动添加
    /// </summary>
    private void Rece1400_SnakeEnter(INetData data)
    {
        // The reused message is refilled. Snakes are added first, then big lights, then little
        // lights, and both light lists go through AddLight.
        msg1400.Read(data.GetMemoryStream());

        int i = 0;
        for (i = 0; i < msg1400.sc_snakes.Count; i++)
        {
            SceneManager.Instance.AddAoiInfo(msg1400.sc_snakes[i]);
        }
        for (i = 0; i < msg1400.sc_bigs.Count; i++)
        {
            SceneManager.Instance.AddLight(msg1400.sc_bigs[i]);
        }

        for (i = 0; i < msg1400.sc_littles.Count; i++)
        {
            SceneManager.Instance.AddLight(msg1400.sc_littles[i]);
        }
    }

    /// <summary>
    /// 通知虫虫离开场景
    /// </summary>
    SnakeObjectLeaveSceneMsg_1401 msg1401 = new SnakeObjectLeaveSceneMsg_1401();

    /// <summary>
    /// 通知虫虫离开场景
    /// </summary>
    private void Rece1401_SnakeLeave(INetData data)
    {
        msg1401.Read(data.GetMemoryStream());

        // Snakes leave first, then lights are removed by their ushort ids.
        foreach (ushort id in msg1401.sc_snakes)
        {
            SceneManager.Instance.EntityLeave(id);
        }

        foreach (ushort id in msg1401.sc_lights)
        {
            SceneManager.Instance.RemoveLightId(id);
        }
    }

    /// <summary>
    /// 虫虫移动目标通知
    /// </summary>
    SnakeMoveTargetMsg_1416 msg1416 = new SnakeMoveTargetMsg_1416();

    /// <summary>
    /// 虫虫移动目标通知
    /// </summary>
    private void Rece1416_SnakeMoveToTarget(INetData data)
    {
        msg1416.Read(data.GetMemoryStream());
        // Wire units are divided by 100, so tar_x 3725 becomes 37.25.
        SceneManager.Instance.EntityMoveByCheck(msg1416.snake_id, new Vector3(msg1416.tar_x / 100f, msg1416.tar_y / 100f), msg1416.tar_face / 100);
    }

    /// <summary>
    /// 大厅通知虫虫中途方向
    /// </summary>
    AllSnakeMoveMsg_1428 msg1428 = new AllSnakeMoveMsg_1428();

    /// <summary>
    /// 大厅通知虫虫中途方向
    /// </summary>
    private void Rece1428_AllSnakeMove(INetData data)
    {
        msg1428.Read(data.GetMemoryStream());
        POneSnakeMoveInfo info;
        int i = 0; 
        int count = msg1428.sc_snakes.Count;
        // Every snake in the batch goes through the same check-and-move path as a single 1416.
        for (; i < count; i++)
        {
            info = msg1428.sc_snakes[i];
            SceneManager.Instance.EntityMoveByCheck(info.snake_id, new Vector3(info.tar_x / 100f, info.tar_y / 100f), info.tar_face / 100);
        }
    }

    /// <summary>
    /// 虫虫传送通知
    /// </summary>
    private void Rece1404_SnakeTeleport(INetData data)
    {
        SnakeTeleportMsg_1404 rece = new SnakeTeleportMsg_1404(data);
        // Position and facing use the same divide-by-100 decoding as the move messages.
        SceneManager.Instance.PlayerTeleport(rece.sc_snake_id, rece.sc_target_x / 100f, rece.sc_target_y / 100f, rece.sc_face / 100);

    }

    /// <summary>
    /// 通知客户端是吞噬了谁
    /// </summary>
    /// <param name="data"></param>
    private void Rece1406_SnakeTryEatLight(INetData data)
    {
    }

    /// <summary>
    /// 通知虫虫全速状态
    /// </summary>
    SnakeSpeedMsg_1407 msg1407 = new SnakeSpeedMsg_1407();

    /// <summary>
    /// 通知虫虫全速状态
    /// </summary>
    private void Rece1407_SnakeSpeedUp(INetData data)
    {
        msg1407.Read(data.GetMemoryStream());
        // Type 0 means speed-up on, matching the 0 that Send1407_SnakeSpeedUp sends for
        // activation.
        SceneManager.Instance.PlayerSpeedUp(msg1407.sc_snake_id, msg1407.type == 0);
    }

    /// <summary>
    /// 通知虫虫属性变化
    /// </summary>
    SnakeUpdateMsg_1405 msg1405 = new SnakeUpdateMsg_1405();

    /// <summary>
    /// 通知虫虫属性变化
    /// </summary>
    private void Rece1405_SnakeAttrUpdate(INetData data)
    {
        msg1405.Read(data.GetMemoryStream());
        // The three values pass through unchanged, and SceneManager interprets them.
        SceneManager.Instance.EntityAttrUpdate(msg1405.sc_snake, msg1405.sc_value1, msg1405.sc_value2, msg1405.sc_value3);
    }

    /// <summary>
    /// 玩家基本信息
    /// </summary>
    private void Rece1410_PlayerBaseInfo(INetData data)
    {
        PlayerBaseInformationMsg_1410 rece = new PlayerBaseInformationMsg_1410(data);
        OutLog.Debug(this, rece.ToString());

        // When a free view starts here, myself is not initialized. oldMyselfId is zeroed so that
        // the next 1410 treats myself as new.
        if (Singleton<WatchManager>.Instance.CheckFreeViewWhenStart(rece.sc_x / 100f, rece.sc_y / 100f))
        {
            oldMyselfId = 0;
            return;
        }

        (World.myself as EntityMyself).InitData(rece);
        Singleton<AchievementModel>.Instance.curAchieve = (int)rece.sc_achieve_id;
        Singleton<AchievementModel>.Instance.curAchieveLevel = rece.sc_achieve_lvl;
        // Flag 0 means alive. Otherwise every other entity is removed, and if myself is already
        // dead the end view closes and a relive is requested immediately.
        if (rece.sc_flag == 0)
        {
            World.myself.isDead = false;
        }
        else
        {
            SceneManager.Instance.RemoveAllEntityButMyself();

            if(World.myself.isDead)
            {
                Com.Net.NetManager.Instance.ResetCheckNetTime();
                Singleton<EndView>.Instance.CloseView() ;

                Send1415_ReqRelive(World.myself.id);
            }
        }

        // On the first call or after a scene id change, the old entity is replaced and movement
        // waits until canStartMove is set again. Otherwise the same entity relives and takes its
        // speed flag from the message.
        if (!hasInitedMyself || oldMyselfId != World.myself.sceneId)
        {
            oldMyselfId = World.myself.sceneId;
            SceneManager.Instance.RemoveOldMyself();
            SceneManager.Instance.EntityAdd(World.myself);
            World.myself.canStartMove = false;
            if (!hasInitedMyself)
            {
                hasInitedMyself = true;
                SDKManager.SDKEnterGame(rece.sc_pid.ToString(), rece.sc_name, "1", Singleton<LoginModel>.Instance.serverId, Singleton<LoginModel>.Instance.serverName);
                SDKManager.SDKRoleLevelLog("1", Singleton<LoginModel>.Instance.serverId);
            }
        }
        else
        {
            (World.myself as EntityMyself).Relive();
            World.myself.isSpeedUp = rece.sc_speed_flag == 1;
        }

        // The rank list refreshes in every non-free-view case.
        Singleton<MainView>.Instance.UpdateRankList();
    }

    /// <summary>
    /// 虫虫排名
    /// </summary>
    FightRankMsg_1411 msg1411 = new FightRankMsg_1411();

    /// <summary>
    /// 虫虫排名
    /// </summary>
    List<MainRankData> rankList = new List<MainRankData>();
    /// <summary>
    /// The own row and rankList are reused for every 1411, so MainView receives the same list
    /// object each time.
    /// </summary>
    MainRankData my = new MainRankData();

    /// <summary>
    /// 虫虫排名
    /// </summary>
    private void Rece1411_PlayerRank(INetData data)
    {
        msg1411.Read(data.GetMemoryStream());

        // My row combines local id and name with the rank and length sent by the server.
        my.id = World.myself.id;
        my.rank = msg1411.sc_rank;
        my.name = World.myself.name;
        my.length = msg1411.sc_lenght;

        // The top list is rebuilt from scratch each time.
        rankList.Clear();
        foreach (PSnakeRank rankInfo in msg1411.sc_top)
        {
            rankList.Add(new MainRankData { rank = rankInfo.rank, name = rankInfo.name, length = rankInfo.lenght });
        }

        Singleton<MainView>.Instance.UpdateRankList(my, rankList);
    }

    /// <summary>
    /// Death notices keyed by snake id. Rece1414 stores them and SnakeDead removes them. A second
    /// notice for the same id before consumption overwrites the first.
    /// </summary>
    Dictionary<ulong, AlterDeadMsg_1414> deadMsgDic = new Dictionary<ulong, AlterDeadMsg_1414>();
    /// <summary>
    /// 虫虫死亡
    /// </summary>
    private void Rece1414_AlterDead(INetData data)
    {
        AlterDeadMsg_1414 rece = new AlterDeadMsg_1414(data);
        deadMsgDic[rece.sc_snake] = rece;
        // For my own death, the diagnostic check runs and World.isCollideOther is set.
        if (rece.sc_snake == World.myself.sceneId)
        {
            CheckDead(rece);
            World.isCollideOther = true;
        }

        // When there is a killer, the snake first moves to the death point and SnakeDead is left
        // to a later call. When the killer is 0, the death is processed at once.
        if (rece.sc_killer != 0)
        {
            SceneManager.Instance.PlayerMoveToDeadPos(rece.sc_snake, new Vector3(rece.sc_x / 100f, rece.sc_y / 100f));
        }
        else
        {
            SnakeDead(rece.sc_snake);
        }
    }

    /// <summary>
    /// Uploads code 1217 when the conditions below hold. For example, a nearest-snake distance of
    /// 0.4 and a death-point distance of 0.7 upload, while a distance of 1.0 does not.
    /// </summary>
    private void CheckDead(AlterDeadMsg_1414 msg)
    {
        if (msg.sc_killer == 0) return; // 只埋自己被撞死的点

        if (World.isInAIBattle) return; // AB虫不处理
        if (msg.sc_snake != World.myself.sceneId) return; // 死的不是我，而是敌人，不处理
        float dis = 0; // 距离
        string content = "";
        EntitySnake killer = SceneManager.Instance.GetNearSnake(out dis);
        if (killer == null) return; // raise 2328: 出现崩溃？

        bool isKillerHeadActive = killer.head.gameObject.activeInHierarchy;
        if (msg.sc_name != killer.name || isKillerHeadActive) return; // 不是态势图显示的，不处理

        // Distance between the server death point, divided by 100, and my current client position.
        float dis2 = MathUtils.Distance(new Vector3(msg.sc_x / 100f, msg.sc_y / 100f), World.myself.pos);
        if (dis < 1 && dis2 < 1)
        {
            bool isBodyActive = killer.controller != null ? killer.controller.isBodyInited : false; // 虫身是否有数据
            // The killer's bounds come first, then the main camera screen bounds, each as min X,
            // max X, min Y, max Y.
            string rect = string.Format("[{0},{1},{2},{3}],[{4},{5},{6},{7}]", killer.minRectX, killer.maxRectX, killer.minRectY, killer.maxRectY,
                                             World.mainCameraScreenMinX, World.mainCameraScreenMaxX, World.mainCameraScreenMinY, World.mainCameraScreenMaxY);
            content = string.Format("v2:id={0},kill={1},klen={2},move={3},count={4},screen={5},rect={6}",
                                     World.myself.id, msg.sc_name, killer.statLength, killer.canStartMove, killer.moveCount, killer.isInScreen, rect);
            OutLog.UploadErrorCode("1217", content);
        }
    }

    /// <summary>
    /// Does nothing for an id with no stored notice. The entry is removed before the checks that
    /// follow, so each notice is handled at most once even when a later check returns early.
    /// </summary>
    public void SnakeDead(ulong id)
    {
        if (!deadMsgDic.ContainsKey(id)) return;

        AlterDeadMsg_1414 msg = deadMsgDic[id];
        deadMsgDic.Remove(id);

        if (Singleton<LoginView>.Instance.isOpened) return; // 如果在匹配界面就忽略死亡信息

        // While watching, the dead snake is removed before the battle check, so this happens even
        // when World.isInBattle is false.
        if (Singleton<WatchManager>.Instance.IsWatching) SceneManager.Instance.PlayerDead(msg.sc_snake);

        if (!World.isInBattle) return; // raise 2326 异常推测是：在联赛界面出现死亡消息

        // For my own snake, a spectator only gets a message. Otherwise DealMyDead runs with the
        // killer's stats, where sc_robot 1 marks a robot killer.
        if (msg.sc_snake == World.myself.sceneId)
        {
            if (Singleton<WatchManager>.Instance.IsWatching)
            {
                Singleton<NotifyView>.Instance.ShowMiddleDontClose("您观战的虫虫撞车了");
            }
            else DealMyDead(msg.sc_snake, msg.sc_killer, msg.sc_name, msg.sc_len, msg.sc_robot == 1, msg.sc_candy, msg.sc_flowernum, msg.sc_killnum, msg.sc_relive_sec);
        }
        else
        {
            // The sound plays only when the killer matches my own id. The snake is then removed.
            if (msg.sc_killer == World.myself.id) SoundManager.PlaySound(240037);//杀敌时候就是语音小女孩喊，其他时候都是语音小男孩的
            SceneManager.Instance.PlayerDead(msg.sc_snake);
        }
    }

    /// <summary>
    /// Runs only for my own pid and is skipped under the listed conditions. isClickRelive is
    /// cleared, then a 3 s timer checks again. isDead and isInBattle are captured when the timer is
    /// scheduled, but the condition reads the current state. A relive click in between blocks the
    /// upload.
    /// </summary>
    private void CheckCode1213(ulong snakeId, bool isOpenLoginView)
    {
        if (snakeId == World.pid)
        {
            //1213打点说明：死亡图未显示时 + 测试回调SDKManager.checkData。符合上述条件则立即上传1213
            //进入死亡流程但死亡图出现延迟（超过3秒）导致截图失败则埋1213
            if (isUpload1213 || Singleton<WatchManager>.Instance.IsWatching || isOpenLoginView || World.isRoomTimeout || !World.isInBattle || World.isIosPhone) return;
            isClickRelive = false;
            checkCode1213TimerId = TimerHeap.AddTimer(3000, 0, (isDead, isInBattle) =>
            {
                if(World.myself.isDead && World.isInBattle && !Singleton<EndView>.Instance.isOpened && !Singleton<LoginView>.Instance.isOpened
                    && Singleton<MainView>.Instance.isOpened && !World.isRoomTimeout && !isClickRelive)
                {
                    isUpload1213 = true;
                    OutLog.UploadErrorCode("1213", string.Format("dead={0},mode={1},stop={2}", isDead, Singleton<FightModel>.Instance.mode, World.myself.controller.currSpeed <= 1));
                }
            }, World.myself.isDead, World.isInBattle);
        }
    }

    /// <summary>
    /// The same pattern as CheckCode1213 with a 2 s delay. The report also includes the socket
    /// connection and whether the delay is over 800 ms.
    /// </summary>
    private void CheckCode1214(bool isOpenLoginView)
    {
        //1214打点说明：死亡截图已经完成并显示死亡图情况下没有马上进入结算界面时
        if (isUpload1214 || Singleton<WatchManager>.Instance.IsWatching || isOpenLoginView || World.isRoomTimeout || !World.isInBattle || World.isIosPhone) return;
        checkCode1214TimerId = TimerHeap.AddTimer(2000, 0, (isDead) =>
        {
            if (World.myself.isDead && World.isInBattle && !Singleton<EndView>.Instance.isOpened && !Singleton<LoginView>.Instance.isOpened
                    && Singleton<MainView>.Instance.isOpened && !World.isRoomTimeout)
            {
                isUpload1214 = true;
                OutLog.UploadErrorCode("1214", string.Format("dead={0},mode={1},stop={2},connect={3},delay>800ms={4}", 
                    isDead, Singleton<FightModel>.Instance.mode, World.myself.controller.currSpeed <= 1, World.socket.IsConnected(), World.socket.delay > 800));
                
            }
        }, World.myself.isDead);
    }

    /// <summary>
    /// Set by Send1415_ReqRelive and cleared by CheckCode1213, so a relive click during the 3 s
    /// window stops code 1213.
    /// </summary>
    private bool isClickRelive = false;
    private bool isUpload1213 = false;
    /// <summary>
    /// The first death always takes a screenshot. Later deaths take one only at a length of at
    /// least screenShotMinLen. For example, with a minimum of 500, a second death at 300 removes
    /// the snake directly.
    /// </summary>
    private bool isFirstScreenshot = true;
    public void DealMyDead(ulong id, ulong killId, string killName, uint killLen, bool isRobot, int candy, int flower, uint killNum, uint reliveCd = 0)
    {
        Singleton<StatManager>.Instance.UploadFirstDead();
        World.myself.StopSound();
        World.myself.PlaySound(240034);
        if(World.myself.statLength < World.cfg.screenShotMinLen && !isFirstScreenshot)
        {
            SceneManager.Instance.PlayerDead(id); 
        }
        else
        {
            isFirstScreenshot = false;
            // With a screenshot, the snake is removed in the capture callback, after the
            // screenshot completes.
            SDKManager.makeScreenshot(SDKConst.SCREENSHOT_END, () => { SceneManager.Instance.PlayerDead(id); });
        }

        // The delay is snakeDeadMissTime seconds plus 1200 ms, so 2 s gives 3200 ms. The action
        // requests a relive and clears the count, and it is wired to the end view's relive button.
        TimerHeap.AddTimer((uint)(World.cfg.snakeDeadMissTime * 1000 + 1200), 0, () => {
            var action = new Action(() => {
                Singleton<FightControl>.Instance.Send1415_ReqRelive(World.myself.id);
                SceneManager.Instance.ClearCount();
            });
            // Nothing is shown if the room has timed out or the main view is closed when the timer
            // fires.
            if (!World.isRoomTimeout)
            {
                if (Singleton<MainView>.Instance.isOpened)
                {
                    // A killer id of 0 means no killer, so the hit-wall variant is shown.
                    bool isByKilled = killId != 0;
                    
                    uint maxKill = Singleton<PersonCenterModule>.Instance.myPcData.maxKill;

                    // The three branches differ only in the trailing flags passed to the end view,
                    // and the team-activity branch also passes reliveCd.
                    if (Singleton<MainView>.Instance.isKillMode || Singleton<FightModel>.Instance.mode == FightMode.FamilyWar)   // 杀戮模式
                    {
                        if(isByKilled)
                            Singleton<EndView>.Instance.Show(killName, killLen, killId, isRobot, action, candy, flower, killNum, maxKill, true, true); // 被其他玩家（或是机器人）杀死
                        else
                            Singleton<EndView>.Instance.ShowHitWall(action, candy, flower, killNum, maxKill, true, true); // 撞墙了
                    }
                    else if(Singleton<FightModel>.Instance.mode == FightMode.TeamActivity)
                    {
                        if (isByKilled)
                            Singleton<EndView>.Instance.Show(killName, killLen, killId, isRobot, action, candy, flower, killNum, maxKill, true, false, reliveCd); // 被其他玩家（或是机器人）杀死
                        else
                            Singleton<EndView>.Instance.ShowHitWall(action, candy, flower, killNum, maxKill, true, false, reliveCd); // 撞墙了
                    }
                    else
                    {
                        if (isByKilled)
                            Singleton<EndView>.Instance.Show(killName, killLen, killId, isRobot, action, candy, flower, killNum, maxKill, true); // 被其他玩家（或是机器人）杀死
                        else
                            Singleton<EndView>.Instance.ShowHitWall(action, candy, flower, killNum, maxKill, true); // 撞墙了

                        // AI mode adds a prompt unless one of the listed checks blocks it.
                        // Continue runs the relive action. The other button closes the end view
                        // and leaves the fight.
                        if (Singleton<FightModel>.Instance.mode == FightMode.AI && !World.IsNewPeriod() && !World.IsDJVersion() && !Singleton<ConfirmView>.Instance.IsDontShowAgain(TLanguage.GetContent(240940)))
                        {
                            OutLog.UploadEventCode("6580");
                            Singleton<ConfirmView>.Instance.ShowSureCancel(240940, ConfirmBtnType.ContinuePlay, action, ConfirmBtnType.ToSee, () => {
                                Singleton<EndView>.Instance.CloseView();
                                Singleton<FightControl>.Instance.Send1104_LeaveFight();
                            }, true, true);
                        }
                    }
                }
            }
        });
    }

    /// <summary>
    /// 虫虫复活
    /// </summary>
    private void Rece1415_SnakeRelive(INetData data)
    {
        // Unless in free view, every other entity is cleared before my snake is rebuilt.
        Com.Net.NetManager.Instance.ResetCheckNetTime();
        if (!Singleton<WatchManager>.Instance.IsFreeView) SceneManager.Instance.RemoveAllEntityButMyself();

        SnakeReliveMsg_1415 rece = new SnakeReliveMsg_1415(data);

        // Clears the relive-pending flag and the last collided snake id.
        isReliving = false;
        World.myCollidedSnakeId = 0;

        // Position comes back from wire units by dividing by 100.
        World.myself.face = rece.sc_face / 100;
        World.myself.posX = rece.sc_x / 100f;
        World.myself.posY = rece.sc_y / 100f;

        World.myself.firstNodeList = rece.sc_nodes;

        World.myself.cfgId = (int)rece.sc_res_id;
        World.myself.speedEffectId = (int)rece.sc_speed_id;

        World.myself.isFamilyWarTeamLeader = rece.sc_leader_flag == (int)InFamilyWar.Leader;
        // Speed depends on whether the leader flag marks a family-war leader.
        World.myself.speed = World.cfg.SnakeSpeed(false, rece.sc_leader_flag == (int)InFamilyWar.Leader);

        // Real, current and destination node counts all take sc_real_len, so current and target
        // start equal.
        World.myself.realNodeNum = rece.sc_real_len;
        World.myself.currNodeNum = (uint)rece.sc_real_len;
        World.myself.destNodeNum = (uint)rece.sc_real_len;
        World.myself.statLength = rece.sc_len;
        // Protection is set before the position update and Relive.
        World.myself.Protected(rece.sc_protect_sec);

        World.myself.Pos();

        World.myself.Relive();

        // The joystick's last position resets so earlier input does not carry into the new life.
        if (UIJoyStick.Instance != null)
        {
            UIJoyStick.Instance.ResetLastPos();
        }

        // The pending relive fallback timer and both diagnostic timers are cancelled so none fires
        // for the new life.
        TimerHeap.DelTimer(reliveTimerId);
        TimerHeap.DelTimer(checkCode1213TimerId);
        TimerHeap.DelTimer(checkCode1214TimerId);

        if (Singleton<WatchManager>.Instance.IsWatching)
        {
            // A spectator's notify view closes, which removes the crash message shown by
            // SnakeDead.
            Singleton<NotifyView>.Instance.CloseView(0);
        }
    }
    



    /// <summary>
    /// 大厅通知击杀或死亡
    /// </summary>
    private void Rece1418_SnakeDeadBroadcast(INetData data)
    {
        SnakeDeadBroadcastMsg_1418 rece = new SnakeDeadBroadcastMsg_1418(data);

        // Only the bodies list is passed to MainView.
        Singleton<MainView>.Instance.UpdateOtherSnakeDead(rece.sc_bodys);
    }

    /// <summary>
    /// 虫虫排行、击杀者位置同步
    /// </summary>
    private void Rece1420_SnakePosSync(INetData data)
    {
        SnakePositionSyncMsg_1420 rece = new SnakePositionSyncMsg_1420(data);

        // Top snakes and the killer position go to the main view together.
        Singleton<MainView>.Instance.UpdateTopAndAnemyPos(rece.sc_top, rece.sc_killer);
    }

    /// <summary>
    /// 虫虫战斗结果
    /// </summary>
    private void Rece1412_FightResultRank(INetData data)
    {
        FightResultRankMsg_1412 rece = new FightResultRankMsg_1412(data);

        // The rank list is handed to FightModel, which 1423 also uses.
        Singleton<FightModel>.Instance.FightRankHandle(rece.sc_ranks);
    }

    /// <summary>
    /// 战斗剩余时间
    /// </summary>
    private void Rece1421_RoomTimeRemain(INetData data)
    {
        RoomTimeRemainMsg_1421 rece = new RoomTimeRemainMsg_1421(data);

        // The remaining time is handed to FightModel.
        Singleton<FightModel>.Instance.UpdateRoomTimeRemain(rece.sc_time);
    }

    /// <summary>
    /// Reused and refilled by Read for each 1422. The handler builds a fresh local list, which is
    /// separate from the rankList field used for 1411.
    /// </summary>
    SnakeGroupRankMsg_1422 msg1422 = new SnakeGroupRankMsg_1422();
    private void Rece1422_GroupRank(INetData data)
    {
        msg1422.Read(data.GetMemoryStream());

        List<MainTeamRankData> rankList = new List<MainTeamRankData>();
        foreach (PSnakeGroupRank group in msg1422.sc_rank)
        {
            rankList.Add(new MainTeamRankData() { teamId = group.team_id, rank = group.rank, count = group.teamer_count, length = group.team_length, teamName = group.team_name });
        }

        // Group rank messages also carry the remaining room time.
        Singleton<FightModel>.Instance.UpdateRoomTimeRemain(msg1422.sc_time);
        Singleton<MainView>.Instance.UpdateRankList(rankList);
    }

    /// <summary>
    /// 团队虫虫全部死亡的战斗结果
    /// </summary>
    private void Rece1423_GroupOverRank(INetData data)
    {
        SnakeGroupOverRankMsg_1423 rece = new SnakeGroupOverRankMsg_1423(data);

        // Uses the same FightRankHandle as 1412, with the group's rank list.
        Singleton<FightModel>.Instance.FightRankHandle(rece.sc_rank);
    }

    SnakeTeamateSyncMsg_1425 msg1425 = new SnakeTeamateSyncMsg_1425();
    /// <summary>
    /// 队友信息
    /// </summary>
    private void Rece1425_TeamPoint(INetData data)
    {
        msg1425.Read(data.GetMemoryStream());

        // The reused message's teammate list goes straight to MainView.
        Singleton<MainView>.Instance.UpdatePointTeam(msg1425.sc_teamate);
    }

    /// <summary>
    /// 粮仓争夺全局分数
    /// </summary>
    private void Rece1426_FamilyWarFightingScore(INetData data)
    {
        GuildWarScoreBoardMsg_1426 rece = new GuildWarScoreBoardMsg_1426(data);

        // The family-war scoreboard also refreshes the remaining time.
        Singleton<FightModel>.Instance.UpdateRoomTimeRemain(rece.sc_time);//更新战斗的剩余时间
        Singleton<MainView>.Instance.UpdateFamilyWarView(rece.sc_self_team_name, rece.sc_other_team_name, rece.sc_self_score, rece.sc_other_score);
    }

    /// <summary>
    /// 粮仓争夺战结算
    /// </summary>
    private void Rece1427_FamilyWarFightResult(INetData data)
    {
        GuildWarResultBoardMsg_1427 rece = new GuildWarResultBoardMsg_1427(data);
        OutLog.Debug(this, rece.ToString());

        // The whole result message goes to FamilyWarModel.
        Singleton<FamilyWarModel>.Instance.FamilyWarResultHandle(rece);
    }

    /// <summary>
    /// 虫虫死亡真正判断
    /// </summary>
    private void Rece1430_AlterSnakeDeadState(INetData data)
    {
        // Shows the hit-wall end view only if no relive is pending, the player is not watching, no
        // end view is open and the room has not timed out. A relive request in flight therefore
        // suppresses it.
        if (!isReliving && !Singleton<WatchManager>.Instance.IsWatching && !Singleton<EndView>.Instance.isOpened && !World.isRoomTimeout)
        {
            OutLog.UploadStatData("20");

            // The same relive action as the one DealMyDead gives its end views.
            Action action = () => {
                Singleton<FightControl>.Instance.Send1415_ReqRelive(World.myself.id);
                SceneManager.Instance.ClearCount();
            };
            Singleton<EndView>.Instance.ShowHitWall(action);
        }
    }

    PointFightInfoMsg_1431 msg1431 = new PointFightInfoMsg_1431();

    /// <summary>
    /// 战场信息通知
    /// </summary>
    private void Rece1431_TeamActivityPointInfo(INetData data)
    {
        msg1431.Read(data.GetMemoryStream());

        // The reused message is passed whole to FightModel.
        Singleton<FightModel>.Instance.PointFightInfoHandle(msg1431);
    }

    /// <summary>
    /// 战场结算
    /// </summary>
    private void Rece1432_TeamActivityResult(INetData data)
    {
        PointFightOverInfoMsg_1432 rece = new PointFightOverInfoMsg_1432(data);
        OutLog.Debug(this, rece.ToString());
        // The result goes to FamilyWarModel, which handles both team-activity and ELO results.
        Singleton<FamilyWarModel>.Instance.TeamActResultHandle(rece);
    }

    /// <summary>
    /// 集结号令
    /// </summary>
    private void Rece1433_TeamAssemble(INetData data)
    {
        AlterTeamMsg_1433 rece = new AlterTeamMsg_1433(data);
        // The assemble point comes from wire units divided by 100. The sender's name is inserted
        // into the notice text.
        Singleton<MainView>.Instance.UpdateAssemblePoint(rece.sc_x / 100, rece.sc_y / 100);
        Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240733, rece.sc_name));
    }

    /// <summary>
    /// 战场奖励
    /// </summary>
    private void Rece1435_TeamActivityReward(INetData data)
    {
        PointWarRewardMsg_1435 rece = new PointWarRewardMsg_1435(data);
        // The reward message is passed whole to FamilyWarModel.
        Singleton<FamilyWarModel>.Instance.TeamActRewardHandle(rece);
    }

    /// <summary>
    /// Registered through the ListenCmd attribute rather than in NetListener.
    /// </summary>
    [ListenCmd(1436)]
    private void Rece1436_TeamEloResult(INetData data)
    {
        EloFightOverInfoMsg_1436 rece = new EloFightOverInfoMsg_1436(data);
        OutLog.Debug(this, rece);
        // The ELO result is handled by FamilyWarModel, like other team results.
        Singleton<FamilyWarModel>.Instance.TeamEloResultHandle(rece);
    }

    /// <summary>
    /// Registered through the ListenCmd attribute rather than in NetListener.
    /// </summary>
    [ListenCmd(1451)]
    private void Rece1451_EloBigLight(INetData data)
    {
        NoticeBigLightBornMsg_1451 rece = new NoticeBigLightBornMsg_1451(data);

        // The big light position is divided by 100. The message supplies the language id of the
        // notice text.
        Singleton<MainView>.Instance.UpdateEloBigLightPos(new Vector2(rece.sc_x / 100f, rece.sc_y / 100f));
        Singleton<NotifyView>.Instance.ShowMiddleAutoClose((int)rece.sc_chinese_id);
    }
    #endregion
}
