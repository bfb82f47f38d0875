/*
 * Holds the client's login-side state as a singleton model: platform identity and tokens, the
 * fetched server lines, share-log context, red-point version numbers and mode open flags.
 * LoadServerList fetches the server list over HTTP with a BGP alternate URL, fills _serverLineList
 * and the per-type _serverList, then hands control to WatchView or LoginView. SelectServerCheck
 * then trades the current token for a server-specific token and pid before
 * LoginView.SelectServerHandle proceeds. The socket requests (create role, start, enter game,
 * share log) are thin wrappers that send numbered messages. The mode checks compare the server
 * clock against schedules that setLimitModeOpenTime and SetOpenEloTime must load first, and they
 * notify views only when a flag flips.
 */
using UnityEngine;

using System.Collections;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO;
using Com.Data;
using LitJson;
using Com.Net;
using Com.SDK;
using DORVOZA.Common;
public class LoginEvent
{
    public LoginEvent()
    {
        
    }

}

public class LoginModel : BaseModel<LoginModel>
{
	public bool IsOpenLoginView = false;
    public string CloseServerReason = "";
    private string _token = "";
	/// <summary>
	/// Stored URL-escaped by UpdateLoginInfo, while chatToken keeps the raw value from the same
	/// call.
	/// </summary>
	private string _verifyToken;
    public string chatToken;
    /// <summary>
    /// Set while parsing the server list to the last entry whose game_flag is 1; it keeps its
    /// previous value when a new list has no such entry.
    /// </summary>
    private ServerLineInfo gameServer;
    public string verifyToken
    {
        get
        {
            return _verifyToken;
        }

        set
        {
            _verifyToken = value;
        }
    }

    //平台账号:uid
    public string platformAccount { get; set; }
    //平台账号:昵称
    public string platformAccountName { get; set; }

    #region get data
    public string token
    {
        get
        {
            return _token;
        }
        set
        {
            _token = value;
        }
    }

    private string _serverId;
    public string serverId
    {
        get
        {
            return _serverId;
        }
        set
        {
            _serverId = value;
        }
    }

    public string lineId { get; set; }

    public string serverName { get; set; }

    public ServerLineInfo selectedServerInfo { get; set; }

    public string pid { get; set; }

    public string userName { get; set; }

    public string suid
    {
        get
        {
            return _suid;
        }
        set
        {
            _suid = value;
        }
    }
    //未解释的服务器返回的Json

    public string serverJsonBack { get; set; }

    #endregion

    public bool loginSuc { get; set; }
    private string _suid = "";

    public bool isVerify = false;

    public bool isOpenLimitMode = false;

    /// <summary>
    /// One entry per server line in response order, rebuilt on each successful list fetch;
    /// SelectServerCheck indexes into this list directly.
    /// </summary>
    private List<ServerLineInfo> _serverLineList = new List<ServerLineInfo>();
    /// <summary>
    /// One ServerInfo per distinct serverType, built from the first line seen of that type;
    /// _serverSet records which types are already present, and neither collection is cleared when
    /// the list is reloaded.
    /// </summary>
    private List<ServerInfo> _serverList = new List<ServerInfo>();
    private HashSet<int> _serverSet = new HashSet<int>();
    
    public string newServerNotice = "新服公告";
    public string maintainServerNotice = "维护公告";

    public int recommendServerId = 0;

    public string fightName { get; set; }
    public string todayBestName { get; set; }
    public string lmtBestName { get; set; }

    public int todayBestLength = 0;
    public int lmtBestLength = 0;

    public ulong todayBestPid = 0;
    public ulong lmtBestPid = 0;

    public bool isOpenTodayBest = false;

    public bool isOpenKillMode = false;

    public bool isOpenEloMode = false;
    private List<string[]> openKillTime = new List<string[]>();   //[星期，开始时间，结束时间]
    /// <summary>
    /// Same [weekday, start, end] layout as openKillTime, filled by SetOpenEloTime.
    /// </summary>
    private List<string[]> openEloTime = new List<string[]>();

    /// <summary>
    /// Setting this also copies the value into SettingCfg.outlineSnakeModel, so the two stay equal
    /// as long as writes go through the property.
    /// </summary>
    public int snakeModel { get { return _snakeModel; } set { _snakeModel = value; SettingCfg.outlineSnakeModel = _snakeModel; } }
    private int _snakeModel = 1;

    /// <summary>
    /// Scene code for share logs; shareScene maps 1 and 2 to names and every other value, including
    /// this default of 3, to game_home.
    /// </summary>
    public byte share_scene = 3;
    public UInt32 share_pvp_id = 0;
    public string share_action = "";
    public string shareScene
    {
        get
        {
            if (share_scene == 1) return "dead";
            else if (share_scene == 2) return "fight_result";
            else return "game_home";
        }
    }

    private UInt32 _changeLineFlag = 0;
    public UInt32 changeLineFlag
    {
        get
        {
            return _changeLineFlag;
        }
        set
        {
            _changeLineFlag = value;
        }
    }

    private int _noticeVer = 0;
    public int noticeVer
    {
        get
        {
            return _noticeVer;
        }
        set
        {
            _noticeVer = value;
        }
    }

    public int wechatVer { get; set; }
    public int mailVer { get; set; }
    public int plantVer { get; set; }
    public int voteVer { get; set; }
    public void StartGame()
    {
        // Sends message 1002 with an empty body stream.
        MemoryStream stream = new MemoryStream();
        NetUtils.Send(stream, 1002);
    }

    public void CreateRole()
    {
        MemoryStream stream = new MemoryStream();

        // The fixed value 1 is sent as the role's icon byte, together with userName and a
        // localized text entry.
        byte iocn = 1;
        Com.Net.LoginModule_10.Send_1001(stream, userName, iocn, TLanguage.GetContent(240087));

    }

    public void ReqEnterGame()
    {
        MemoryStream stream = new MemoryStream();
        Com.Net.LoginModule_10.Send_1003(stream);
    }

    //从其他模块过来
    public void UpdateLoginInfo(string uid, string verifyToken, string account = "", string timestamp = "0", string signStr = "", string targetServer = "")
    {
        // Only the uid and account are logged; the token is not.
        OutLog.Important("game start:LoginMode.UpdateLoginInfo():uid=" + uid + ",account=" + account);
        platformAccountName = account;
        suid = uid;
        // Escaped for use in URLs; chatToken on the next line keeps the unescaped form.
        _verifyToken = WWW.EscapeURL(verifyToken);
        chatToken = verifyToken;

    }

    public void SetShareLogData(byte shareScene, uint sharePvpId)
    {
        OutLog.Debug(this, "share_scene:" + shareScene + ", share_pvp_id:" + sharePvpId);
        this.share_scene = shareScene;
        this.share_pvp_id = sharePvpId;
    }

    public void UploadShareInfoLog(byte shareRet, string shareTo = "")
    {
        // Share target names map to platform codes 1 to 5; any other string, including the empty
        // default, leaves 0.
        byte toplatform = 0;
        switch (shareTo)
        {
            case "wechat_friends":
                toplatform = 4;
                break;
            case "wechat_moments":
                toplatform = 5;
                break;
            case "qq_friends":
                toplatform = 2;
                break;
            case "qq_zone":
                toplatform = 3;
                break;
            case "sina_weibo":
                toplatform = 1;
                break;
        }
        MemoryStream stream = new MemoryStream();
        // The scene, pvp id and action recorded earlier through SetShareLogData, or their
        // defaults, are sent with every upload.
        Com.Net.LoginModule_10.Send_1016(stream, toplatform, shareRet, share_scene, share_pvp_id, share_action);
    }

    /// <summary>
    /// The Resp methods store a version pushed by the server, while the Update methods overwrite it
    /// with the locally configured value from TGlobalParam.
    /// </summary>
    public void NoticeVersionResp(int version)
    {
        noticeVer = version;
    }

    public void UpdateNoticeVersion()
    {
        int ver = Com.Data.TGlobalParam.GetInt("redpoint_notify");
        noticeVer = ver;
        // Asks ChestModel to re-request status after the version changes; the activity methods
        // below skip this call.
        Singleton<ChestModel>.Instance.ReqSnakeNewStatus();
    }
    public int activityVer { get; set; }
    public void ActivityVersionResp(int version)
    {
        activityVer = version;
    }

    public void UpdateActivityVersion()
    {
        int ver = Com.Data.TGlobalParam.GetInt("redpoint_activity");
        activityVer = ver;
    }

    public void WechatVersionResp(int version)
    {
        wechatVer = version;
    }
    public void UpdateWechatVersion()
    {
        int ver = Com.Data.TGlobalParam.GetInt("redpoint_wechat");
        wechatVer = ver;
        Singleton<ChestModel>.Instance.ReqSnakeNewStatus();
    }

    public void PlantVersionResp(int version)
    {
        plantVer = version;
    }
    public void UpdatePlantVersion()
    {
        // The plant version is reset to zero rather than read from a global parameter.
        plantVer = 0;
        Singleton<ChestModel>.Instance.ReqSnakeNewStatus();
    }

    //http----------------------------------------------
    #region 服务器列表有两种获取列表的方式，一种是汇聚（预定暂时不会修改的）

    //http获得svrlist结果
    public void LoadServerList(int tryCount = 0, System.Action act = null)
    {
        // Fetches from SERVER_LIST_URLX, with SERVER_LIST_URLX_BGP passed as the alternate URL.
        // act runs once when the chain finishes, whether it succeeds or fails, because retries
        // pass it along instead of invoking it.
        OutLog.Important("LoadServerList:" + HttpUtils.SERVER_LIST_URLX);
		string serverUrl = HttpUtils.SERVER_LIST_URLX;
		HttpUtils.GetHttpByWWW(serverUrl, HttpUtils.SERVER_LIST_URLX_BGP, resp => 
        {
            OutLog.Important("LoadServerList:" + resp);
            bool success;
            string err;
            JsonData json = CommonUtils.StringToJson(resp, out success, out err, "json");
            // A body that is not valid JSON ends the chain without a retry; this early return also
            // skips the WaitingView.CloseView call at the end of the handler.
            if (!success)
            {
                OutLog.Info(null, "LoadServerList ERROR2:" + err);
                OutLog.UploadErrorCode("1111", err);
                if (act != null) act();
                return;
            }

            // Only code 1 counts as success; any other code triggers a retry.
            if (json["code"].ToString() == "1")
            {
                // The tips arrive with literal backslash-n sequences, which are turned into real
                // line breaks here.
                newServerNotice = json["open_tips"].ToString().Replace("\\n", "\n");
                maintainServerNotice = json["update_tips"].ToString().Replace("\\n", "\n");

                // These flags are optional: when a key is absent, the World flag keeps its current
                // value. open_flag 0 marks every server as under maintenance.
                if (((IDictionary)json).Contains("open_flag"))
                {
                    World.isAllServerMaintenance = json["open_flag"].ToString() == "0";
                }

                if (((IDictionary)json).Contains("trust_flag"))
                {
                    World.isInWhiteList = json["trust_flag"].ToString() == "1";
                }

                if (json["server_list"].IsArray)
                {
                    // Only the line list is cleared; _serverList and _serverSet keep types from
                    // earlier fetches, so a type seen before is not added again with a new name.
                    _serverLineList.Clear();

                    for (int i = 0; i < json["server_list"].Count; i++)
                    {
                        ServerLineInfo serverLine = new ServerLineInfo();
                        // index records the position in the response, the same position
                        // SelectServerCheck uses.
                        serverLine.index = i;
                        serverLine.serverId = json["server_list"][i]["server_id"].ToString();
                        serverLine.name = json["server_list"][i]["server_name"].ToString();
                        serverLine.ip = json["server_list"][i]["ip"].ToString();
                        // int.Parse throws on a non-numeric port, state or stype, which would
                        // abort the handler with only the lines parsed so far added.
                        serverLine.port = int.Parse(json["server_list"][i]["port"].ToString());
                        serverLine.fightPort = int.Parse(json["server_list"][i]["s_port"].ToString());
                        serverLine.bgpIp = json["server_list"][i]["bgp_ip"].ToString();
                        serverLine.bgpPort = int.Parse(json["server_list"][i]["bgp_port"].ToString());
                        serverLine.bgpFightPort = int.Parse(json["server_list"][i]["s_bgp_port"].ToString());
                        serverLine.state = int.Parse(json["server_list"][i]["state"].ToString());
                        serverLine.isGame = json["server_list"][i]["game_flag"].ToString() == "1";
                        serverLine.serverType = int.Parse(json["server_list"][i]["stype"].ToString());
                        serverLine.cfgName = json["server_list"][i]["cfg"].ToString();
                        // Later game lines overwrite earlier ones, so gameServer ends as the last
                        // one.
                        if (serverLine.isGame) gameServer = serverLine;
                        _serverLineList.Add(serverLine);

                        // Example: lines of types 1, 1, 2 add a ServerInfo for type 1 from the
                        // first line and one for type 2 from the third.
                        if (!_serverSet.Contains(serverLine.serverType))
                        {
                            _serverSet.Add(serverLine.serverType);
                            _serverList.Add(new ServerInfo(serverLine.serverType, serverLine.name, serverLine.cfgName));
                        }

                        if (serverLine.ip.Equals("172.16.60.52"))
                        {
                            serverLine.ip = "172.16.60.135";
                        }
                    }
                    OutLog.Debug(this, "change", json["server_list"]);

                    // Judge clients notify WatchView; all others rebuild the LoginView server
                    // list.
                    if (World.IsJudge)
                    {
                        Singleton<WatchView>.Instance.OnGetServerList();
                    }
                    else
                    {
                        
                        Singleton<LoginView>.Instance.InitServerList();
                    }
                }
                // The hidden share channels are cleared on each successful response, then refilled
                // from the verify_list ids.
                SDKManager.needHideShareChannel.Clear();
                if (json["verify_list"].IsArray)
                {
                    for (int i = 0; i < json["verify_list"].Count; i++)
                    {
                        SDKManager.needHideShareChannel.Add(json["verify_list"][i]["id"].ToString());
                    }
                    Singleton<LoginView>.Instance.CheckHideShare();
                }
                if (act != null) act();
            }
            else
            {
                // Retries recurse with tryCount increased. Because the test is <=, a limit of 2
                // allows calls with tryCount 0 to 3, which is four requests in all.
                if (tryCount <= World.HTTP_TRY_COUNT)
                {
                    LoadServerList(++tryCount, act);
                }
                else
                {
                    OutLog.UploadErrorCode("1110", json["error"].ToString());
                    OutLog.Info(null, "LoadServerList ERROR: tryCount=" + tryCount + ",error=" + json["error"].ToString());
                    Singleton<NotifyView>.Instance.ShowMiddleAutoClose("获取服务器列表失败");
                    if (act != null) act();
                }
            }
            // Runs after the success path and also after scheduling a retry or giving up, so the
            // waiting view closes before a retried request answers.
            Singleton<WaitingView>.Instance.CloseView();
        }, 
		errodCode => 
        {
            // Transport failures use the same retry count as bad codes; this path does not close
            // WaitingView.
            if (tryCount <= World.HTTP_TRY_COUNT)
            {
                LoadServerList(++tryCount, act);
            }
            else
            {
                OutLog.UploadErrorCode("1111", errodCode);
                OutLog.Info(null, "LoadServerList ERROR:tryCount=" + tryCount + ",errodCode=" + errodCode);
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose("获取服务器列表失败");
                if (act != null) act();
            }
        });
    }
    //得到全区服务器列表
    public List<ServerLineInfo> GetServerLineList()
    {
        // Builds a new list on each call; lines flagged as game servers are included only when
        // World.isGamePlayer is true.
        List<ServerLineInfo> newList = new List<ServerLineInfo>();
        foreach (ServerLineInfo serverInfo in _serverLineList)
        {
            if (serverInfo.isGame)
            {
                if (World.isGamePlayer) newList.Add(serverInfo);
            }
            else
            {
                newList.Add(serverInfo);
            }
        }
        return newList;
    }
    //得到区服server
    public List<ServerInfo> GetServerList()
    {
        // Returns the internal list itself, so changes made by the caller alter the model's data.
        return _serverList;
    }
    //根据servertype获得区服index
    public int GetServerIndex(int serverType)
    {
        for (int i = 0; i < _serverList.Count; i++)
        {
            if (_serverList[i].serverType == serverType)
            {
                return i;
            }
        }
        // -1 signals that no ServerInfo has that type.
        return -1;
    }
	//根据serverType返回区服最低serverId
	public int GetFirstLineServerId(int serverType)
	{
		// Returns the first matching line in response order, parsed as an int, or 0 when no line
		// has the type; int.Parse throws on a non-numeric id.
		foreach (var serverInfo in _serverLineList)
		{
			if (serverType == serverInfo.serverType)
			{
				return int.Parse(serverInfo.serverId);
			}
		}
		return 0;
	}
    public ServerLineInfo GetGameServer()
    {
        return gameServer;
    }


    /// <summary>
    /// Index of the pending selection. The response handler passes this field, not its own
    /// argument, to LoginView, so a newer call made before an answer changes which index is
    /// handled.
    /// </summary>
    private int _tmpSelectserverIndex = 0;
    public void SelectServerCheck(int serverIndex, int tryCount = 0)
    {
        // Indexes past the end of the line list do nothing and show no message.
        if (serverIndex < _serverLineList.Count)
        {
            _tmpSelectserverIndex = serverIndex;
            string server_id = _serverLineList[serverIndex].serverId;
            // The same query, carrying pid, account, server id and the current token, is sent to
            // the normal and BGP base URLs; the logged copy masks the token as ***.
            string url = "{0}?pid={1}&account={2}&server_id={3}&token={4}";
            string httpGetUrl = string.Format(url, HttpUtils.SERVER_URLX, 
				Singleton<LoginModel>.Instance.pid, Singleton<LoginModel>.Instance.platformAccount, 
				server_id, Singleton<LoginModel>.Instance.token);
            string httpGetUrlBgp = string.Format(url, HttpUtils.SERVER_URLX_BGP,
                Singleton<LoginModel>.Instance.pid, Singleton<LoginModel>.Instance.platformAccount,
                server_id, Singleton<LoginModel>.Instance.token);
            OutLog.Important("HttpGetUrl:" + string.Format(url, HttpUtils.SERVER_URLX,
                Singleton<LoginModel>.Instance.pid, Singleton<LoginModel>.Instance.platformAccount,
                server_id, "***"));
            HttpUtils.GetHttpByWWW(httpGetUrl, httpGetUrlBgp,
                resp =>
                {
                    OutLog.Important("HttpGetUrl  resp: " + resp);
                    // Parsed with the guarded helper used for the list; a malformed body ends the
                    // attempt with the selection failure notice.
                    bool success;
                    string err;
                    JsonData json = CommonUtils.StringToJson(resp, out success, out err, "json");
                    if (!success)
                    {
                        OutLog.Error(null, "SelectServerCheck ERROR3:" + err);
                        Singleton<NotifyView>.Instance.ShowMiddleAutoClose(CodeConst.GetCodeShowMsg("1108"), 2);
                        OutLog.UploadErrorCode("1108", err);
                        return;
                    }
                    // On success, the server's token and pid replace the stored ones, so later
                    // requests use the server-specific token.
                    if (json["code"].ToString() == "1")
                    {
						token = json["token"].ToString();
                        pid = json["pid"].ToString();
                        Singleton<LoginView>.Instance.SelectServerHandle(_tmpSelectserverIndex);
                    }
                    else
                    {
                        // Non-success codes and transport errors retry with the same index.
                        // Message 1108 reports an exhausted code failure or bad JSON; 1109 reports
                        // an exhausted transport failure.
                        if (tryCount <= World.HTTP_TRY_COUNT)
                            SelectServerCheck(serverIndex, ++tryCount);
                        else
                        {
                            OutLog.Error(null, "SelectServerCheck ERROR1:tryCount=" + tryCount + ",error=" + json["error"].ToString());
                            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(CodeConst.GetCodeShowMsg("1108"), 2);
                            OutLog.UploadErrorCode("1108", json["error"].ToString());
                        }
                    }
                }, errodCode =>
                {
                    OutLog.Error(null, "HttpGetUrl  err: " + errodCode);
                    if (tryCount <= World.HTTP_TRY_COUNT)
                        SelectServerCheck(serverIndex, ++tryCount);
                    else
                    {
                        OutLog.Error(null, "SelectServerCheck ERROR2:tryCount=" + tryCount + ",errodCode=" + errodCode);
                        Singleton<NotifyView>.Instance.ShowMiddleAutoClose(CodeConst.GetCodeShowMsg("1109"), 2);
                        OutLog.UploadErrorCode("1109", errodCode);
                    }
                });
            return;
        }
    }
	
    #endregion

    public void checkTodayBestOpen()
    {
        // serverTick is in milliseconds. The time of day becomes minutes since midnight, so 14:30
        // gives 870, which is compared with the configured start and stop minutes.
        ulong sec = World.serverTick / 1000;
        int nowTime = 0;
        int startTime = TGlobalParam.GetInt("today_best_limit_start");
        int endTime = TGlobalParam.GetInt("today_best_limit_stop");
        bool isOpenOld = isOpenTodayBest;
        
        DateTime thetime = CommonUtils.GetDateTimeBySecond(sec);
        nowTime = thetime.Hour * 60 + thetime.Minute;
        // The feature is closed inside the inclusive start-to-stop window and open outside it.
        // Example with start 600 and stop 720: 10:00 through 12:00 closes it, and 12:01 opens it.
        if (nowTime >= startTime && nowTime <= endTime) isOpenTodayBest = false;
        else isOpenTodayBest = true;

        // XOR is true only when the flag changed, so views refresh once per transition; LoginView
        // is refreshed only while it is open.
        if (isOpenTodayBest ^ isOpenOld)
        {
            if (Singleton<LoginView>.Instance.isOpened) Singleton<LoginView>.Instance.UpdateTodayBest();

            Singleton<MainView>.Instance.UpdateTodayBest();
        }
    }

    public void checkKillModeOpen()
    {
        bool curOpen = false;
        ulong sec = World.serverTick / 1000;
        int nowTime = 0;
        int weekDay = 0;
        bool isOpenOld = isOpenKillMode;

        DateTime thetime = CommonUtils.GetDateTimeBySecond(sec);
        nowTime = thetime.Hour * 60 + thetime.Minute;
        // DayOfWeek converts to 0 for Sunday through 6 for Saturday, and is compared as text with
        // the schedule's first field.
        weekDay = Convert.ToInt32(thetime.DayOfWeek);
        for (int i = 0; i < openKillTime.Count; i++)
        {
            if (weekDay.ToString() == openKillTime[i][0])
            {
                // Both bounds are inclusive minutes. Example: the entry 3,600,720 opens the mode
                // on Wednesday from 10:00 to 12:00. Any matching entry opens it, and fields are
                // parsed on every check, so a malformed entry throws here.
                if (int.Parse(openKillTime[i][1]) <= nowTime && int.Parse(openKillTime[i][2]) >= nowTime)
                {
                    curOpen = true;
                }
            }
        }
        isOpenKillMode = curOpen;
        if (isOpenKillMode ^ isOpenOld)
        {
            Singleton<LoginView>.Instance.UpdateKillMode();
        }
    }

    public void CheckEloModeOpen()
    {
        bool curOpen = false;
        ulong sec = World.serverTick / 1000;
        int nowTime = 0;
        int weekDay = 0;
        bool isOpenOld = isOpenEloMode;

        DateTime thetime = CommonUtils.GetDateTimeBySecond(sec);
        nowTime = thetime.Hour * 60 + thetime.Minute;
        weekDay = Convert.ToInt32(thetime.DayOfWeek);
        // Same schedule test as checkKillModeOpen, run against openEloTime, with
        // LoginView.UpdateEloMode notified on change.
        for (int i = 0; i < openEloTime.Count; i++)
        {
            if (weekDay.ToString() == openEloTime[i][0])
            {
                if (int.Parse(openEloTime[i][1]) <= nowTime && int.Parse(openEloTime[i][2]) >= nowTime)
                {
                    curOpen = true;
                }
            }
        }
        isOpenEloMode = curOpen;
        if (isOpenEloMode ^ isOpenOld)
        {
            Singleton<LoginView>.Instance.UpdateEloMode();
        }
    }

    public void setLimitModeOpenTime()
    {
        string[] timeStr;
        // The config separates days with ; and fields with , and at most seven days are read.
        // Existing slots are overwritten and extra ones appended, while slots beyond a shorter new
        // config remain.
        timeStr = TGlobalParam.GetString("survivalOpenLimit_w").Split(';');
        for (int i = 0; i < timeStr.Length && i < 7; i++)
        {
            if (i < openKillTime.Count) openKillTime[i] = timeStr[i].Split(',');
            else openKillTime.Add(timeStr[i].Split(','));
        }        
    }

    public void SetOpenEloTime()
    {
        // Same parsing as setLimitModeOpenTime, but with no seven-day cap.
        string deStr = TGlobalParam.GetString("newgroupteam_start_time");
        string[] dayStr = deStr.Split(';');
        for (int i = 0; i < dayStr.Length; i++)
        {
            if (i < openEloTime.Count) openEloTime[i] = dayStr[i].Split(',');
            else openEloTime.Add(dayStr[i].Split(','));
        }
    }

    //fnpid到平台tag的映射
    string getPlatformTag(int fnpid) {
        // Maps a platform id to its tag; unknown ids are logged as errors and fall back to fn, the
        // same tag as id 0.
        switch (fnpid) {
            case 0:  return "fn";
            case 1: return "4399";
            case 5: return "uc";
            case 7: return "91";
            case 8: return "dn";
            case 10: return "ledou";
            case 14: return "xiaomi";
            case 15: return "changwan";
            case 17: return "360";
            case 19: return "jifeng";
            case 22: return "kugou";
            case 24: return "wdj";
            case 25: return "pps";
            case 26: return "huawei";
            case 27: return "telecom";
            case 28: return "anzhi";
            case 29: return "appchina";
            case 36: return "kupai";
            case 40: return "5gwan";
            case 43: return "lenovo";
            case 46: return "pptv";
            case 51: return "3gbug";
            case 53: return "samsung";
            case 56: return "37wan";
            case 66: return "keke";
            case 68: return "vivo";
            case 72: return "lewan";
            case 82: return "910app";
            case 83: return "sogou";
            case 96: return "youku";
            case 100: return "snail";
            case 102: return "49you";
            case 132: return "bdydyx";
            case 134: return "muzhiwan";
            case 140: return "91new";
            case 142: return "bdsjzs";
            case 148: return "momoaz";
            case 152: return "wy";
            case 154: return "yyb";
            case 156: return "jinli";
            case 160: return "sina";
            case 164: return "ouwan";
            case 166: return "yyb2";
            case 174: return "wo";
            case 176: return "4399hezi";
            case 178: return "diyibo";
            case 192: return "migu";
            case 194: return "xxguopan";
            case 196: return "letv";
            case 198: return "3kwan";
            case 200: return "meizu";
            case 212: return "baofeng";
            case 224: return "jiudu";
            case 226: return "kuaifa";
            case 234: return "u1game";
            case 236: return "7659";
            case 242: return "tanwan";
            case 248: return "baidu3";
            case 250: return "changba";
            case 264: return "yzz";
            case 266: return "baidu4";
            case 274: return "4399jm";
            case 322: return "vivo_dj";
            default:
                OutLog.Error(this, "game start:unkown fnpid=" + fnpid);
                break;
        }
        return "fn";
    }

}
