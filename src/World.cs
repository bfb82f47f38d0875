/*
 * Global static state shared across the client: scene and object references, sockets, player id,
 * device and session flags, screen bounds, and network traffic counters. Other code reads and
 * writes these fields directly, and the reference fields hold null until assigned. Helper members
 * pick delay figures from the fight socket when it is connected and format per-message traffic
 * rankings. They also combine the config with flags to decide features such as the mall and
 * payment.
 */
using Com.Core;
using Com.Net;
using System;
using System.Collections.Generic;
using UnityEngine;

public class World
{
    public static Transform parent, driver, bodyFree, bodyClone;
    public static Main main;
    public static EntitySnake myself;
    public static TCfg cfg;
    public static TSwitch tswitch;
    public static MyInfo myInfo;
    public static Camera cameraUI2;
    public static ISocket socket, fightSocket, watchSocket;
    public static UInt64 pid;
    public static float pauseTime;
    public static float backTime;
    public static long startTimestamp;
    public static float fps, avgFps;
    public static int screenWidth, screenHeight;
    public static long pingValue;
    public static UInt64 entityNewIndex;
    public static UInt64 serverTick;
    public static int TAGET_FRAME = 40;
    public static int HTTP_TRY_COUNT = 0;

    public static TUrlCfg urlCfg = new TUrlCfg();
    public static bool isLogout = false;
    public static bool isWifi = true, isPhone = true, isIosPhone = false, isEmulator = false,
        isShowScorePanel = false, httpBgp = false, isInBattle = false,
        isRoomTimeout = false, isKick = false, isBan = false, isGamePlayer = false, isOldServerPlayer = false, isPlayingGame = false;
    public static bool isNewAccount = true, isNewDevice = false, isAllServerMaintenance = false, isRunInBackgroud = false, isInWhiteList = false;
    public static bool isCollideOther = false;
    public static UInt64 myCollidedSnakeId = 0;
    public static float mainCameraScreenWidth;
    public static float mainCameraScreenHeight;
    public static float mainCameraScreenMinX;
    public static float mainCameraScreenMaxX;
    public static float mainCameraScreenMinY;
    public static float mainCameraScreenMaxY;
    public static long totalSendFlow;
    public static long totalReceFlow;
    public static long secondSendCount;
    public static long secondSendFlow;
    public static long secondReceCount;
    public static long secondReceFlow;
    public static float startABattleTime;

    public static uint sendToServerAvgDeay = 150;

    public static float showFrameTime
    {
        get
        {
            // Seconds per displayed frame, which is 1 / 40 = 0.025 with the default TAGET_FRAME.
            // The float cast prevents integer division, which would give 0.
            return (float)1 / TAGET_FRAME;
        }
    }
    static float _logicFrameTime;
    public static float logicFrameTime
    {
        get
        {
            return _logicFrameTime;
        }
        set
        {
            _logicFrameTime = value;
        }
    }

    public static uint avgDelay
    {
        get
        {
            // Both fightSocket and socket must be assigned before these properties are read.
            // fightSocket is checked first, and socket is used whenever it is not connected.
            if (fightSocket.IsConnected()) return fightSocket.avgDelay;
            else return socket.avgDelay;
        }
    }

    public static uint delay
    {
        get
        {
            if (fightSocket.IsConnected()) return fightSocket.delay;
            else return socket.delay;
        }
    }

    static bool _isInAIBattle;
    public static bool isInAIBattle 
    {
        get
        {
            return _isInAIBattle;
        }
        set
        {
            _isInAIBattle = value;
        }
    }

    /// <summary>
    /// Evaluated once when the class is first initialized, so it reflects the scene loaded at that
    /// moment and does not follow later scene changes.
    /// </summary>
    public static bool IsJudge = Application.loadedLevelName == "watch";

    public static Dictionary<int, int> msgSendCountDic = new Dictionary<int, int>();
    public static Dictionary<int, int> msgSendFlowDic = new Dictionary<int, int>();
    public static Dictionary<int, int> msgReceCountDic = new Dictionary<int, int>();
    public static Dictionary<int, int> msgReceFlowDic = new Dictionary<int, int>();

    public static string OutputFlowStat()
    {
        // Ranks message ids by received bytes, largest first, and lists at most nine, each with
        // id, count, padding and formatted size. The send table is then ranked the same way. Every
        // key in a flow table must also be in the matching count table, or the lookup throws.
        List<KeyValuePair<int, int>> listKeyVal = new List<KeyValuePair<int, int>>(msgReceFlowDic);

        //按接收流量排行
        listKeyVal.Sort
        (
            delegate (KeyValuePair<int, int> s1, KeyValuePair<int, int> s2)
            {
                return s2.Value.CompareTo(s1.Value);
            }
        );

        string flow = "接收排行：\n";
        int index = 0, num = 9;
        foreach(var kv in listKeyVal)
        {
            index++;
            flow += index + " " + kv.Key + " " + msgReceCountDic[kv.Key] + getTab(msgReceCountDic[kv.Key].ToString()) + CommonUtils.GetFlow(msgReceFlowDic[kv.Key]) + "\n";

            if (index >= num) break;
        }

        //按发送流量排行
        listKeyVal = new List<KeyValuePair<int, int>>(msgSendFlowDic);
        listKeyVal.Sort
        (
            delegate (KeyValuePair<int, int> s1, KeyValuePair<int, int> s2)
            {
                return s2.Value.CompareTo(s1.Value);
            }
        );

        flow += "发送排行：\n";
        index = 0;
        foreach (var kv in listKeyVal)
        {
            index++;
            flow += index + " " + kv.Key + " " + msgSendCountDic[kv.Key] + getTab(msgSendCountDic[kv.Key].ToString()) + CommonUtils.GetFlow(msgSendFlowDic[kv.Key]) + "\n";

            if (index >= num) break;
        }

        return flow;
    }

    static int maxCount = 5;
    static string getTab(string key)
    {
        // maxCount starts at 5 and only grows when a longer count appears, and the padding is
        // always at least one space. For example, "42" gets 5 − 2 + 1 = 4 spaces. A 7-digit count
        // raises maxCount to 7 and gets one space, which widens the padding on later lines.
        if (key.Length > 5 && key.Length > maxCount) maxCount = key.Length;
        int n = (maxCount - key.Length) + 1;
        string tab = "";
        for(int i = 0; i < n; i++)
        {
            tab += " ";
        }

        return tab;
    }

    /// <summary>
    /// ios手机并且需要ios审核
    /// </summary>
    /// <returns></returns>
    public static bool IsIOSEnable()
    {
        if (isIosPhone && cfg.iosVerify) { return true; }
        else { return false; }
    }
    public static bool IsOpenCheckCollision()
    {
        // Collision checks are off only when the config enables automatic snake movement outside
        // an AI battle, and on in every other case.
        return !(cfg.snakeAutoMove && !isInAIBattle);
    }
    /// <summary>
    /// 是否为新手期
    /// </summary>
    /// <returns></returns>
    public static bool IsNewPeriod()
    {
        // The new-player period needs all three conditions: being out of battle, play time below
        // the config's newPlayerTime, and AI mode enabled in the config.
        return SettingCfg.playState == PlayState.NOT_IN_BATTLE && SettingCfg.playTime < cfg.newPlayerTime && cfg.openAIMode;
    }

    /// <summary>
    /// 是否可以支付
    /// </summary>
    /// <returns></returns>
    public static bool IsCanPay()
    {
        //App版本
        string appVersion = Application.version;
        int versionResult = ClientUpdate.ParserVersion("1.0.0", appVersion);
        // Payment counts as allowed when ParserVersion returns zero or less when comparing "1.0.0"
        // with the running app version.
        return versionResult <= 0;
    }

    /// <summary>
    /// 是否开启商城
    /// </summary>
    /// <returns></returns>
    public static bool IsOpenMall()
    {
        // Checks run in order, and the first match decides. IsDJVersion always returns false, so
        // it never closes the mall. Missing SDK pay support together with IsCanPay closes it, and
        // the white list opens it. Server types 8 and 9 then read openMall2, and all others read
        // openMall.
        if (IsDJVersion()) return false;

        if (!Com.SDK.SDKManager.isSupportPay && IsCanPay()) return false;
        if (isInWhiteList) return true;
        if (AppStart.ServerType == 8 || AppStart.ServerType == 9)
        {
            return cfg.openMall2;
        }
        return cfg.openMall;
    }

    /// <summary>
    /// 是否为DJ版本
    /// </summary>
    /// <returns></returns>
    public static bool IsDJVersion()
    {
        return false;
    }
}
