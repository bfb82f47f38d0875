/*
 * Samples the frame rate over half-second real-time windows and keeps a short history whose
 * trimmed mean becomes the average fps. Both values are published to World and to the FPSView
 * graphs, together with the fight socket delay. About once per second of accumulated frame time it
 * rebuilds a debug text block and uploads a '$'-separated telemetry record during battle. It then
 * resets World's per-second traffic counters, which both of those steps read. In battle, when
 * dynamic changes are enabled, the average also drives a prompt to lower effects and the
 * light-count caps in SceneManager. A network ping is started from the debug refresh and polled
 * every frame.
 */
using Com.Core;
using Com.Net;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using DORVOZA.Common;

public class FPS : MonoBehaviour
{
    /// <summary>
    /// Set in Start; null until then.
    /// </summary>
    public static FPS Instance;
    private readonly StringBuilder fps = new StringBuilder();
    private readonly StringBuilder mydata = new StringBuilder();
    /// <summary>
    /// isVisible is recomputed on each refresh, isShowSimpleData picks the short or the detailed
    /// debug layout, and canDynamicChange gates the in-battle effect and light adjustments.
    /// </summary>
    public bool isVisible = false, canDynamicChange = false, isShowSimpleData = true;

    #region 变量
    private readonly static float UPDATE_TICK = 0.5f;//FPS更新间隔
    /// <summary>
    /// fpsnum is the latest half-second sample; avgFpsNum is the trimmed mean from GetAvgFps.
    /// </summary>
    private float fpsnum, avgFpsNum;
    private int frame = 0;
    private uint ping;
    private float timeNow;
    private float lastInterval;
    private float countTime;
    /// <summary>
    /// Holds at most 13 samples, because one is dequeued only when more than 12 are present, just
    /// before the next is enqueued.
    /// </summary>
    private Queue<float> fpsQueue = new Queue<float>(10);
	#endregion
	#region 检查关闭特效
    /// <summary>
    /// Counts consecutive once-per-second checks with a low average fps; any check that passes
    /// resets it to 0.
    /// </summary>
    private int checkEffectCount;

    void Start()
    {
        Instance = this;
        frame = 0;
        // Starts the first measurement window.
        lastInterval = Time.realtimeSinceStartup;
    }
    #endregion

    #region 检查开启高帧率
    void Update()
    {
        frame++;
        // Real time is used for the fps window so time scale does not distort it, while countTime
        // below accumulates scaled deltaTime.
        timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + UPDATE_TICK)
        {
            // Divides by the actual elapsed time, which can exceed the tick: 31 frames over 0.52 s
            // gives about 59.6 fps.
            fpsnum = frame / (timeNow - lastInterval);
            frame = 0;
            lastInterval = timeNow;
            World.fps = fpsnum;

            if (fpsQueue.Count > 12)
                fpsQueue.Dequeue();
            fpsQueue.Enqueue(fpsnum);
            avgFpsNum = GetAvgFps();
            World.avgFps = avgFpsNum;

            Singleton<FPSView>.Instance.AddFpsData((int)fpsnum);
            Singleton<FPSView>.Instance.AddNetworkData((int)World.fightSocket.delay);
        }

        countTime += Time.deltaTime;
        // Runs every frame, so a finished ping is picked up as soon as it completes.
        CheckPing();
        if (countTime >= 1)
        {
            // The display and the upload must run before the per-second traffic counters are reset
            // below, since both read them.
            UpdateFpsInfo();
            UploadImportantData();
			World.secondSendFlow = 0;
			World.secondReceFlow = 0;
			World.secondReceCount = 0;
			World.secondSendCount = 0;
            countTime = 0;

            //游戏开始检查才有效
            if (World.isInBattle && canDynamicChange)
            {
                CheckCloseEffect();
                CheckLightNum();
            }//游戏开始检查才有效
        }
    }
    #endregion

    #region 检查是否高帧率
    private int checkHighFrameCount;
    private int checkLowFrameCount;
    private void CheckCloseEffect()
    {
        // Runs only while effects are on and the guide setting has not been shown yet.
        if (!SettingCfg.isGuideSetting && SettingCfg.isOpenEffect)
        {
            // With a target of 60 the threshold is 42; a low average while disconnected resets the
            // count instead of raising it.
            if (avgFpsNum < World.cfg.targetFrame * 0.7f && World.socket.IsConnected())
                checkEffectCount++;
            else
                checkEffectCount = 0;

            // Needs 11 consecutive low checks, about 11 seconds; the count is not cleared here, so
            // every further low check also calls OpenGuideSetting.
            if (checkEffectCount > 10)
            {
				Singleton<MainView>.Instance.OpenGuideSetting();
            }
        }
    }

    /// <summary>
    /// Picks light caps from the average fps as a fraction of World.TAGET_FRAME. With 60, the bands
    /// are below 30, below 37.2, below 52.2 and the rest, giving big/little caps of 180/150,
    /// 230/180, 250/210 and 280/230.
    /// </summary>
    private void CheckLightNum()
    {
        if (avgFpsNum < World.TAGET_FRAME * 0.5f)
        {
            SceneManager.MAX_BIG_LIGHT_NUM = 180;
            SceneManager.MAX_LITTIE_LIGHT_NUM = 150;
        }
        else if (avgFpsNum < World.TAGET_FRAME * 0.62f)
        {
            SceneManager.MAX_BIG_LIGHT_NUM = 230;
            SceneManager.MAX_LITTIE_LIGHT_NUM = 180;
        }
        else if (avgFpsNum < World.TAGET_FRAME * 0.87f)
        {
            SceneManager.MAX_BIG_LIGHT_NUM = 250;
            SceneManager.MAX_LITTIE_LIGHT_NUM = 210;
        }
        else
        {
            SceneManager.MAX_BIG_LIGHT_NUM = 280;
            SceneManager.MAX_LITTIE_LIGHT_NUM = 230;
        }
        // In free view the caps are multiplied by 1000 after the band is chosen, so the band still
        // sets the base value.
        if (Singleton<WatchManager>.Instance.IsFreeView)
        {
            SceneManager.MAX_BIG_LIGHT_NUM *= 1000;
            SceneManager.MAX_LITTIE_LIGHT_NUM *= 1000;
        }
    }

    private void CheckHighFrame()
    {
        if (World.IsDJVersion())
            return;

        if (!World.socket.IsConnected())
            return;

        if (World.cfg.openHighFrame && !World.isIosPhone)
        {
            //检测是否高帧率
            if (!SettingCfg.isGuideOpenHighFrame && !SettingCfg.isOpenHighFrame)
            {
                if (avgFpsNum >= World.cfg.targetFrame * 0.95f)
                    checkHighFrameCount++;
                else
                    checkHighFrameCount = 0;

                if (checkHighFrameCount > 120)
                {
                    fpsQueue.Clear();
                    Singleton<MainView>.Instance.GuideOpenHighFrame();
                }
            }

            //检测是否不是高帧率
            if (!SettingCfg.isGuideCloseHighFrame && SettingCfg.isOpenHighFrame && !World.IsNewPeriod())
            {
                if (avgFpsNum < World.cfg.highTargetFrame * 0.7f && World.socket.IsConnected())
                    checkLowFrameCount++;
                else
                    checkLowFrameCount = 0;

                if (checkLowFrameCount > 30)
                {
                    fpsQueue.Clear();
                    Singleton<MainView>.Instance.GuideCloseHighFrame();
                }
            }
        }
    }
    #endregion

    #region 计算平均fps
    float[] delayList;
    /// <summary>
    /// Returns the latest sample until 5 samples exist; from then on it drops one lowest and one
    /// highest entry by index and averages the rest.
    /// </summary>
    private float GetAvgFps()
    {
        if (fpsQueue.Count < 5)
            return fpsnum;

        // Strict comparisons keep the first occurrence, so if all samples are equal and positive
        // both indexes are 0 and only one entry is dropped. Example: 50, 60, 55, 40, 58 drops 40
        // and 60 and returns 163 / 3 ≈ 54.3.
        float min = 10000;
        float max = 0;
        // delayList is overwritten on each call with a fresh copy of the queue.
        delayList = fpsQueue.ToArray();
        int minIndex = 0, maxIndex = delayList.Length - 1;
        for (int i = 0; i < delayList.Length; i++)
        {
            float val = delayList[i];
            if (val < min)
            {
                min = val;
                minIndex = i;
            }
            if (val > max)
            {
                max = val;
                maxIndex = i;
            }
        }

        uint num = 0;
        float count = 0;
        for (int i = 0; i < delayList.Length; i++)
        {
            if (delayList.Length < 5)
            {
                count += delayList[i];
                num++;
            }
            else if (i != minIndex && i != maxIndex)
            {
                count += delayList[i];
                num++;
            }
        }
        if (num == 0)
            return 0;
        else
            return count / num;
    }
    #endregion

    #region 计算ping值

    private float startPingTime;
    private Ping myPing = null;

    /// <summary>
    /// Starts a new ping only when the fight socket has a destination and no ping is in flight;
    /// CheckPing reads the result later.
    /// </summary>
    private void PingServer()
    {
        if (!string.IsNullOrEmpty(World.fightSocket.destIp))
        {
            if (myPing == null || myPing.isDone)
            {
                myPing = new Ping("www.baidu.com");
                startPingTime = Time.realtimeSinceStartup;
            }
        }
    }

    /// <summary>
    /// Polls the in-flight ping; when it is done, stores its time clamped to 2000 ms and releases
    /// it so PingServer can start the next one.
    /// </summary>
    private void CheckPing()
    {
        if (myPing == null)
            return;
        if (myPing.isDone)
        {
            // A negative time would wrap to a large uint here and then be clamped to 2000.
            ping = (uint)myPing.time;
            if (ping > 2000) ping = 2000;
            myPing.DestroyPing();
            myPing = null;
        }
    }
    #endregion

    #region 更新每帧的Fps
    /// <summary>
    /// Rebuilds the debug text from scratch. On a formal server it is shown only when the switch
    /// allows it, and everywhere else it is always shown.
    /// </summary>
    private void UpdateFpsInfo()
    {
        if (World.tswitch == null) return;

        isVisible = AppStart.IsFormalServer ? World.tswitch.isOpenFps : true;

        if (!isVisible)
            return;

        // Reuses the one builder each second instead of creating a new one.
        fps.Remove(0, fps.Length);
        if (isShowSimpleData)
        {
            fps.AppendFormat("帧数：{0}/{1}\n", (int)avgFpsNum, (int)fpsnum);
            if (World.tswitch.isOpenPing)
            {
                fps.AppendFormat("ping：{0}/{1}\n", World.fightSocket.destIp, ping);
                // The value shown is the last completed ping; the ping started here only appears
                // on a later refresh.
                PingServer();
            }
            fps.AppendFormat("延时：{0}/{1}/{2}\n", World.socket.IsConnected(), World.socket.avgDelay, World.socket.delay);
            fps.AppendFormat("延时：{0}/{1}/{2}\n", World.fightSocket.IsConnected(), World.fightSocket.avgDelay, World.fightSocket.delay);
            if (Singleton<WatchManager>.Instance.IsWatching)
            {
                fps.AppendFormat("延时：{0}/{1}/{2}\n", World.watchSocket.IsConnected(), World.watchSocket.avgDelay, World.watchSocket.delay);
            }

            fps.AppendFormat("光点：{0}/{1}/{2}/{3}\n", 
                SceneManager.Instance.bigLightCount, SceneManager.MAX_BIG_LIGHT_NUM,
                SceneManager.Instance.littleLightCount, SceneManager.MAX_LITTIE_LIGHT_NUM);

            fps.AppendFormat("实例：{0}/{1}/{2}\n", World.entityNewIndex, ListPool<ulong>.GetSize(), SceneManager.Instance.GetLightGridNum());

            // An exception count above zero wraps the line in a red color tag for the view.
            if (OutLog.exceptCount > 0)
                fps.AppendFormat("[ff0000]报错：{0}/{1}[-]\n", OutLog.exceptCount, OutLog.errorCount);
            else
                fps.AppendFormat("报错：{0}/{1}\n", OutLog.exceptCount, OutLog.errorCount);

            if (Singleton<FPSView>.Instance != null)
            {
                Singleton<FPSView>.Instance.UpdateFps(fps.ToString());
            }
        }
        else
        {
            fps.AppendFormat("版本：{0}\n", Application.version);
            fps.AppendFormat("帧数：{0}/{1}\n", (int)avgFpsNum, (int)fpsnum);
            if (World.tswitch.isOpenPing)
            {
                fps.AppendFormat("ping：{0}/{1}\n", World.fightSocket.destIp, ping);
                PingServer();
            }
            fps.AppendFormat("延时一：{0}/{1}/{2}\n", World.socket.IsConnected(), World.socket.avgDelay, World.socket.delay);
            fps.AppendFormat("延时二：{0}/{1}/{2}\n", World.fightSocket.IsConnected(), World.fightSocket.avgDelay, World.fightSocket.delay);
            if (Singleton<WatchManager>.Instance.IsWatching)
			{
                fps.AppendFormat("延时三：{0}/{1}/{2}\n", World.watchSocket.IsConnected(), World.watchSocket.avgDelay, World.watchSocket.delay);
			}
            fps.AppendFormat("实例：{0}\n", World.entityNewIndex);
            fps.AppendFormat("光点：{0}/{1}/{2}/{3}\n",
                SceneManager.Instance.bigLightCount, SceneManager.MAX_BIG_LIGHT_NUM,
                SceneManager.Instance.littleLightCount, SceneManager.MAX_LITTIE_LIGHT_NUM);
            fps.AppendFormat("节点：{0}/{1}/{2}\n", SceneManager.Instance.snakeBodyCount, Com.Core.BodyPool.freeBodyCount, OutLog.syncNodeNum);
            fps.AppendFormat("玩家：{0}/{1}\n", SceneManager.Instance.playerCount, SceneManager.Instance.playerInScreenCount);

            if (OutLog.exceptCount > 0)
            {
                fps.AppendFormat("[ff0000]报错：{0}/{1}[-]\n", OutLog.exceptCount, OutLog.errorCount);
            }
            else
            {
                fps.AppendFormat("报错：{0}/{1}\n", OutLog.exceptCount, OutLog.errorCount);
            }

            fps.AppendFormat("平台：android\n");

            // Player-specific lines appear only while the local player has a controller, and the
            // AI tuning values only in AI battles.
            if (World.myself.controller != null)
            {
                fps.AppendFormat("我的ID：{0}/{1}\n", World.myself.id, World.myself.sceneId);
                fps.AppendFormat("我的节点：{0}/{1}\n", World.myself.controller.bodyCount, World.myself.controller.KeyPoints.Count);
                fps.AppendFormat("我的速度：{0}/{1}\n", World.myself.controller.currSpeed.ToString("f2"), World.myself.controller.maxCurrSpeed.ToString("f2"));
                fps.AppendFormat("我的状态：{0}/{1}\n", World.myself.isDead, World.myself.isAttackType);
                fps.AppendFormat("我的距离：{0}/{1}/{2}\n", World.myself.controller.GetDiffRate().ToString("f2"), World.cfg.clientMoveDelay.ToString("f2"), World.myself.controller.checkPosCount);
                if (World.isInAIBattle)
                {
                    fps.AppendFormat("攻击个数：{0}/{1}\n", Singleton<RobotManager>.Instance.currAttackRobotNum, Singleton<RobotManager>.Instance.destAttackRobotNum);
                    fps.AppendFormat("机器人数：{0}\n", SceneManager.Instance.GetRobotAiInfo());
                    fps.AppendFormat("snakeMoveSpeed：{0}\n", World.cfg.snakeMoveSpeed);
                    fps.AppendFormat("snakeSpeedUpRate:{0}\n", World.cfg.snakeSpeedUpRate);
                    fps.AppendFormat("turnMinAngle：{0}\n", World.cfg.turnMinAngle);
                    fps.AppendFormat("turnMaxAngle：{0}\n", World.cfg.turnMaxAngle);
                    fps.AppendFormat("aiTurnCurAngle：{0}\n", World.myself.controller.turnAiAngle.ToString("f2"));
                }
                fps.AppendFormat("stickMoveRadius：{0}\n", World.cfg.stickMoveRadius);
            }
            fps.AppendFormat("战斗时长：{0}/{1}\n", SettingCfg.playState, CommonUtils.GetTimeForHMS(SettingCfg.playTime));
            fps.AppendFormat("每秒发送：{0}/{1}\n", CommonUtils.GetFlow(World.secondSendFlow), World.secondSendCount);
            fps.AppendFormat("每秒接收：{0}/{1}\n", CommonUtils.GetFlow(World.secondReceFlow), World.secondReceCount);
            fps.AppendFormat("发送流量：{0}\n", CommonUtils.GetFlow(World.totalSendFlow));
            fps.AppendFormat("接收流量：{0}\n", CommonUtils.GetFlow(World.totalReceFlow));
            fps.AppendFormat("缓存头像：{0}\n", CommonUtils.GetFlow(World.myInfo.cacheHeadSize));
			if (World.tswitch.isOpenStat)
			{
                fps.Append(World.OutputFlowStat());
			}
			if (Singleton<FPSView>.Instance != null)
            {
                Singleton<FPSView>.Instance.UpdateFps(fps.ToString());
            }
        }
    }
    #endregion

    #region 获取战斗实时数据
    /// <summary>
    /// Builds one telemetry record per second, only in a battle where the player can move and has a
    /// controller, the data switch is on, no collision is flagged and the room has not timed out.
    /// </summary>
    private void UploadImportantData()
    {
        if (World.myself.controller != null && World.isInBattle && World.tswitch.isOpenData && !World.isCollideOther && World.myself.canStartMove && !World.isRoomTimeout)
        {
            // Fields are positional and each one, the last included, is followed by '$'. Inserting
            // or reordering one of the 27 fields shifts every later field for whoever parses the
            // record.
            mydata.Remove(0, mydata.Length);
			mydata.Append(Singleton<LoginModel>.Instance.suid).Append("$");
            mydata.Append(World.pid).Append("$");
            mydata.Append(Singleton<PersonCenterModule>.Instance.myPcData.name).Append("$");
            mydata.Append(fpsnum.ToString("f1")).Append("$");
            mydata.Append(ping).Append("$");
            // Socket delays are capped at 2000, as the ping is, so outliers stay bounded.
            mydata.Append(World.socket.avgDelay > 2000 ? 2000 : World.socket.avgDelay).Append("$");
            mydata.Append(World.socket.delay > 2000 ? 2000 : World.socket.delay).Append("$");
            mydata.Append(World.fightSocket.avgDelay > 2000 ? 2000 : World.fightSocket.avgDelay).Append("$");
            mydata.Append(World.fightSocket.delay > 2000 ? 2000 : World.fightSocket.delay).Append("$");
            mydata.Append(World.myself.controller.currSpeed.ToString("f1")).Append("$");
            mydata.Append(World.myself.controller.GetDiffRate().ToString("f1")).Append("$");
            mydata.Append(World.myself.controller.checkPosCount).Append("$");
            mydata.Append(SceneManager.Instance.bigLightCount).Append("$");
            mydata.Append(SceneManager.Instance.littleLightCount).Append("$");
			mydata.Append(SceneManager.Instance.totalLittleLightCount).Append("$");
            mydata.Append(SceneManager.Instance.playerCount).Append("$");
            mydata.Append(SceneManager.Instance.snakeBodyCount).Append("$");
            mydata.Append(World.myself.controller.bodyCount).Append("$");
            // A constant 0 keeps this field slot filled.
            mydata.Append(0).Append("$");
            // Traffic counters are divided by 1024 and written with two decimals; Update resets
            // them right after this call.
            mydata.Append((World.secondSendFlow / 1024f).ToString("f2")).Append("$");
            mydata.Append(World.secondSendCount).Append("$");
            mydata.Append((World.secondReceFlow / 1024f).ToString("f2")).Append("$");
            mydata.Append(World.secondReceCount).Append("$");
            mydata.Append(NetManager.Instance.lwCmdCount).Append("$");
            mydata.Append(NetManager.Instance.hfCmdCount).Append("$");

            mydata.Append(PhoneUtil.device).Append("$");
            mydata.Append(World.isWifi ? 1 : 0).Append("$");

            OutLog.UploadImportantData(mydata.ToString());
        }
    }
	#endregion
}
