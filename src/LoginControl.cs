/*
 * Runs the client's account session on the game server. It maps server command ids to handlers and
 * subscribes to socket link events. It reacts to login results, role creation, the start of play,
 * reconnects, kicks, bans and pushed notices. Each incoming handler parses its INetData into a
 * message object and then updates World flags, singleton models and views. Outgoing requests go
 * through LoginModule_10 send methods, each given a new MemoryStream. The usual order is: the main
 * socket links, NetLinkOk sends 1000, the 1000 reply leads to StartGame or CreateRole, and the
 * 1002 reply opens the fight socket. World.isLogout, isKick and isBan gate failure and reconnect
 * handling, and NetTryReconnect and NetLinkFail share tryConnectTimerId.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

using Com.Net;
using Com.SDK;

using Com.Data;
using LitJson;
using Com.Core;
using DORVOZA.Common;

public class LoginControl : BaseControl<LoginControl> {

    /// <summary>
    /// Set while a 1020 voice-list request is waiting for its reply and cleared in
    /// Cmd1020_NewPlayerVoice, so at most one request is outstanding.
    /// </summary>
    private bool isReqVoiceList = false;
    /// <summary>
    /// Set by the first 1000 reply and never cleared in this class, so the theme and play-state
    /// adjustment runs once per instance.
    /// </summary>
    private bool isDealPlayState;

    /// <summary>
    /// Incremented on each main-socket reconnect attempt and uploaded as APM code 30; it is not
    /// reset here.
    /// </summary>
    public int tryReconnectCount = 0;
    /// <summary>
    /// Seconds left in the reconnect countdown. It is set from World.cfg.netTryConnectTime and
    /// decremented by tryConnectCallback and by each timer tick.
    /// </summary>
    private int tryTime;

    /// <summary>
    /// Id of the repeating reconnect countdown timer. NetLinkOk (on reconnect), NetLinkFail and
    /// tryConnectCallback all delete it, and tryConnectCallback deletes it before starting a new
    /// one.
    /// </summary>
    private uint tryConnectTimerId;
    /// <summary>
    /// Per socket type, the realtimeSinceStartup of the last accepted reconnect request, used to
    /// drop repeats within 5 seconds.
    /// </summary>
    private Dictionary<SocketType, float> socketReconnectTime = new Dictionary<SocketType, float>();

	/// <summary>
	/// Reply id 1025 is routed to Cmd1024_UploadTodayBestMsg, and id 1024 to
	/// Cmd1024_ClutterPushMsg.
	/// </summary>
	protected override void NetListener() {
        base.NetListener();

        NetManager.Instance.AddCmd(1000, Cmd1000_Login);
        NetManager.Instance.AddCmd(1001, Cmd1001_LoginCreate);
        NetManager.Instance.AddCmd(1002, Cmd1002_LoginStart);
        NetManager.Instance.AddCmd(1003, Cmd1003_PlayerData);
        NetManager.Instance.AddCmd(1005, Cmd1005_ReconnectResult);
        NetManager.Instance.AddCmd(1008, Cmd1008_PlayerChat);
        NetManager.Instance.AddCmd(1009, Cmd1009_PlayerChangeServerMsg);
        NetManager.Instance.AddCmd(1011, Cmd1011_PlayerTip);
        NetManager.Instance.AddCmd(1012, Cmd1012_LoginRepeat);
        NetManager.Instance.AddCmd(1013, Cmd1013_SeasonOverMsg);
        NetManager.Instance.AddCmd(1014, Cmd1014_SeasonCacheMsg);
        NetManager.Instance.AddCmd(1015, Cmd1015_ServerUpdateKick);
        NetManager.Instance.AddCmd(1017, Cmd1017_UpdatePlayerFightStat);
        NetManager.Instance.AddCmd(1018, Cmd1018_AlterPlayerUpdateLogMsg);
        NetManager.Instance.AddCmd(1019, Cmd1019_BanPlayerLoginAlter);
        NetManager.Instance.AddCmd(1020, Cmd1020_NewPlayerVoice);
        NetManager.Instance.AddCmd(1023, Cmd1023_FreeVoiceCount);
        NetManager.Instance.AddCmd(1024, Cmd1024_ClutterPushMsg);
        NetManager.Instance.AddCmd(1025, Cmd1024_UploadTodayBestMsg);
        EventDispatcher.AddEventListener<bool, SocketType>(NetEvent.NetLinkOk, NetLinkOk);
        EventDispatcher.AddEventListener<bool, SocketType>(NetEvent.NetLinkFail, NetLinkFail);
        EventDispatcher.AddEventListener<SocketType>(NetEvent.NetTryReconnect, NetTryReconnect);
        
    }

    public void Send1007_RunInBackgroud(bool back) {
        // Stores the background state in World before sending, because NetTryReconnect skips
        // reconnecting while World.isRunInBackgroud is true.
        byte flag = back ? (byte)1 : (byte)0;
        World.isRunInBackgroud = back;
        LoginModule_10.Send_1007(new MemoryStream(), flag);
    }
    public void Send1014_MessageCacheMsg(byte flag, string json) {
        LoginModule_10.Send_1014(new MemoryStream(), flag, json);
    }
    public void Send1024_UploadTodayBestMsg(uint bestLength) {
        // Goes out as command 1025; its reply clears the cached best length in
        // Cmd1024_UploadTodayBestMsg.
        LoginModule_10.Send_1025(new MemoryStream(), bestLength);
    }
    public void Send1020_NewPlayerVoiceList() {
        // The guard drops repeat calls until the reply resets isReqVoiceList.
        if (!isReqVoiceList) {
            isReqVoiceList = true;
            LoginModule_10.Send_1020(new MemoryStream());
        }
    } 
    public void Send1021_SendChangeServerFlag(uint flag) {
        // The cast keeps only the low 8 bits, so for example a flag of 256 is sent as 0.
        LoginModule_10.Send_1021(new MemoryStream(), (byte)flag);
    }

	//登录请求
    private void Cmd1000_Login(INetData data) {
        // The pid, the competition-server flag (sc_game_line == 1) and voice SDK setup are applied
        // before the result is checked, so they happen on failure results too.
        LoginLoginMsg_1000 msg = new LoginLoginMsg_1000(data);
        World.pid = msg.sc_pid;
        Singleton<CompetitionModel>.Instance.IsCompetitionServer = msg.sc_game_line == 1;
        SDKManager.initVoice(msg.sc_pid.ToString(), Singleton<LoginModel>.Instance.serverId);

        OutLog.Debug(this, msg.ToString());

        // Result codes: 0 starts the game, 1 opens role creation, and 3 shows a protocol-mismatch
        // dialog only on non-formal servers. Codes 2 and 4 are verification failures. Any other
        // value matches no case.
        switch (msg.sc_result) {
            case 0:
                World.isLogout = false;
                Singleton<LoginModel>.Instance.StartGame();
                break;
            case 1:
                Singleton<LoginModel>.Instance.CreateRole();
                break;
            case 3:
				if(!AppStart.IsFormalServer){
	                Singleton<ConfirmView>.Instance.ShowSure("协议不匹配，请更新客户端或重启服务器", ConfirmBtnType.Sure, null, true);
				}
                break;
            case 2:
            case 4: 
                // The isLogout guard shows the failure dialog only once. Confirming it uploads
                // error code 1101 and returns to the login screen through LoginAgain.
                if (!World.isLogout) {
                    World.isLogout = true;
                    Singleton<ConfirmView>.Instance.ShowSure("验证失败，返回登录界面重新进入", ConfirmBtnType.Cancel, () => {
                    	OutLog.UploadErrorCode("1101", "result=" + msg.sc_result);
                        LoginAgain(CodeConst.GetCodeShowMsg("1101", ""));
                    }, true);
                }
                break;
        }

        // isNewAccount comes from sc_createrole whatever the result was, and a new account is
        // reported to the SDK.
        World.isNewAccount = msg.sc_createrole == 1;
        if (World.isNewAccount) {
            SDKManager.SDKCreateRoleLog(msg.sc_pid.ToString(), Singleton<LoginModel>.Instance.platformAccount,
                Singleton<LoginModel>.Instance.serverId, Singleton<LoginModel>.Instance.serverName);
        }

        // For a new account the theme comes from config and playState 0 becomes 1; for an existing
        // account playState 1 becomes 2. For example, a first login moves 0 to 1, and a later
        // session's first reply moves 1 to 2. The setting is saved in both branches.
        if (!isDealPlayState) {
            isDealPlayState = true;
            if (World.isNewAccount) {
                SettingCfg.theme = (ThemeType)World.cfg.theme;
                if (SettingCfg.playState == 0) SettingCfg.playState = 1;
                SettingCfg.SaveSetting();
            } else {
                if (SettingCfg.playState == 1) SettingCfg.playState = 2;
                SettingCfg.SaveSetting();
            }
            if (Singleton<LoginView>.Instance.isOpened) Singleton<LoginView>.Instance.UpdateTips();
        }

        if (Singleton<LoginView>.Instance.isOpened) Singleton<LoginView>.Instance.UpdateBtnVisible();
        Singleton<TreasureModel>.Instance.GetTreasureState();
    }

    //返回登录创建
    private void Cmd1001_LoginCreate(INetData data) {
        // 0 starts the game; 1 and 2 show localized notices 220101 and 220102 for 2 seconds; any
        // other value is ignored.
        LoginCreateMsg_1001 msg = new LoginCreateMsg_1001(data);
        OutLog.Debug(this, msg.ToString());
        if (msg.sc_result == 0) {
            Singleton<LoginModel>.Instance.StartGame();
        } else if (msg.sc_result == 1) {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(220101), 2f);
        } else if (msg.sc_result == 2) {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(220102), 2f);
        }
    }

    //开始游戏
    private void Cmd1002_LoginStart(INetData data) {
        LoginStartMsg_1002 msg = new LoginStartMsg_1002(data);
        OutLog.Debug(this, msg.ToString());
        // Stores the fight model, name and location, closes the waiting view and enables
        // heartbeats before the fight socket connects.
        Singleton<LoginModel>.Instance.snakeModel = (int)msg.sc_fight_model;
        Singleton<WaitingView>.Instance.CloseView(0f);
        Singleton<LoginModel>.Instance.fightName = msg.sc_fight_name;
        Singleton<PersonCenterModule>.Instance.myLocation = msg.sc_location;
        NetManager.Instance.canSendHeartbeat = true;
        // The fight socket uses the BGP address and port when the main socket uses BGP, and the
        // normal ip and fightPort otherwise. The same host and port are passed as both address
        // pairs.
        if (World.socket.IsUseBgp()) {
            World.fightSocket.StartConnect(
                Singleton<LoginModel>.Instance.selectedServerInfo.bgpIp,
                Singleton<LoginModel>.Instance.selectedServerInfo.bgpFightPort,
                Singleton<LoginModel>.Instance.selectedServerInfo.bgpIp,
                Singleton<LoginModel>.Instance.selectedServerInfo.bgpFightPort);
        } else {
            World.fightSocket.StartConnect(
                Singleton<LoginModel>.Instance.selectedServerInfo.ip,
                Singleton<LoginModel>.Instance.selectedServerInfo.fightPort,
                Singleton<LoginModel>.Instance.selectedServerInfo.ip,
                Singleton<LoginModel>.Instance.selectedServerInfo.fightPort);
        }
        

        // Both share SDK calls get the same account, pid and role name. getShareUrl takes
        // serverId, while initShareData takes lineId.
        SDKManager.getShareUrl(
            Singleton<LoginModel>.Instance.suid,
            Singleton<LoginModel>.Instance.pid,
            Singleton<PersonCenterModule>.Instance.GetRoleName(),
           "1",
           Singleton<LoginModel>.Instance.serverId,
           Singleton<LoginModel>.Instance.serverName,
           ""
        );
        SDKManager.initShareData(
            Singleton<LoginModel>.Instance.suid,
            Singleton<LoginModel>.Instance.pid,
            Singleton<PersonCenterModule>.Instance.GetRoleName(),
           "1",
           Singleton<LoginModel>.Instance.lineId,
           Singleton<LoginModel>.Instance.serverName
        );
        Singleton<PersonCenterModule>.Instance.SaveLogoToLocal();
        if (World.IsJudge) {
            Singleton<WatchView>.Instance.RefreshList();
        }
        if (Singleton<CompetitionModel>.Instance.IsCompetitionServer)
            Singleton<CompetitionControl>.Instance.Send1110_GetCompetitionTime();
        Singleton<ChatManager>.Instance.InitChat();
        Singleton<FriendControl>.Instance.Send1614_FriendListByPage(0, 0, 9999);
        Singleton<FriendControl>.Instance.Send1616_RequestNewFans();
        Singleton<GuessControl>.Instance.Send2605_RequestClutter();
        // A change-line flag stored by a 1009 message is sent once here and then reset to 0.
        if (Singleton<LoginModel>.Instance.changeLineFlag != 0) {
            Send1021_SendChangeServerFlag(Singleton<LoginModel>.Instance.changeLineFlag);
            Singleton<LoginModel>.Instance.changeLineFlag = 0;
        }
        Singleton<StatManager>.Instance.UploadDAU();
        CheckNeedUpdateGrade();
        Singleton<RobotManager>.Instance.CheckRunAway();
        OutLog.UploadEventCode("6400");
        Singleton<StatManager>.Instance.StatVersion();
    }

    /// <summary>
    /// Applies only to the DJ version; a non-zero cached grade is resent to the server.
    /// </summary>
    public void CheckNeedUpdateGrade() {
        if (!World.IsDJVersion()) return;
        if (SettingCfg.cacheGrade != 0) {
            Singleton<PersonCenterControl>.Instance.Send1328_DJUpdateGrade(SettingCfg.cacheGrade);
        }
    }
    //玩家基本信息
    private void Cmd1003_PlayerData(INetData data) {
        // realNodeNum, currNodeNum and destNodeNum are all set to sc_len, so the three start out
        // equal.
        PlayerDataMsg_1003 msg = new PlayerDataMsg_1003(data);
        Singleton<WaitingView>.Instance.CloseView(0f);
        OutLog.Debug(this, msg.ToString());
        World.myself.id = msg.sc_pid;
        World.myself.gender = (Gender)msg.sc_gender;
        World.myself.realNodeNum = msg.sc_len;
        World.myself.currNodeNum = msg.sc_len;
        World.myself.destNodeNum = msg.sc_len;
    }

    //重连结果
    private void Cmd1005_ReconnectResult(INetData data) {
        ReconnectMsg_1005 msg = new ReconnectMsg_1005(data);
        // On success it clears isLogout and reconnects the fight socket, choosing the address the
        // same way as the 1002 handler. A non-zero result is passed to NetLinkFail as a failed
        // main-socket reconnect.
        if (msg.sc_result == 0) {
            string text = "重连成功";
            if (!AppStart.IsFormalServer && World.socket.IsUseBgp()) text += "(启用BGP)";
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(text, 2f);
            World.isLogout = false;
            if (World.socket.IsUseBgp()) {
                World.fightSocket.StartConnect(
                    Singleton<LoginModel>.Instance.selectedServerInfo.bgpIp,
                    Singleton<LoginModel>.Instance.selectedServerInfo.bgpFightPort,
                    Singleton<LoginModel>.Instance.selectedServerInfo.bgpIp,
                    Singleton<LoginModel>.Instance.selectedServerInfo.bgpFightPort);
            } else {
                World.fightSocket.StartConnect(
                    Singleton<LoginModel>.Instance.selectedServerInfo.ip,
                    Singleton<LoginModel>.Instance.selectedServerInfo.fightPort,
                    Singleton<LoginModel>.Instance.selectedServerInfo.ip,
                    Singleton<LoginModel>.Instance.selectedServerInfo.fightPort);
            }
        } else {
            NetLinkFail(true, SocketType.MainSocket);
        }
        
    }

    
    private void Cmd1008_PlayerChat(INetData data)
    {
        PlayerChatMsg_1008 msg = new PlayerChatMsg_1008(data);
        PlayerVoiceData playerVoice = new PlayerVoiceData();
        playerVoice.pid = msg.sc_pid;
        playerVoice.type = msg.type;
        playerVoice.name = msg.sc_name;
        playerVoice.vcode = msg.http_content;
        playerVoice.content = msg.chat_content;
        // The local audio file path is persistentDataPath/audio/<http_content>.amr, the same path
        // built for the robot voices in Cmd1020_NewPlayerVoice.
        playerVoice.path = UnityEngine.Application.persistentDataPath + "/audio/" + msg.http_content + ".amr";
        Singleton<SpeechModel>.Instance.UpdatePlayerTalk(playerVoice);
    }
    /// <summary>
    /// 玩家改变服务器
    /// </summary>
    /// <param name="data"></param>
    private void Cmd1009_PlayerChangeServerMsg(INetData data)
    {
        PlayerChangeServerMsg_1009 msg = new PlayerChangeServerMsg_1009(data);
        // Stores the line flag, which Cmd1002_LoginStart sends back with 1021 after the next start
        // of play.
        Singleton<LoginModel>.Instance.changeLineFlag = msg.sc_type;
        Singleton<LoginView>.Instance.ChangeServerLine(msg.sc_server_name);
    }
    private void Cmd1011_PlayerTip(INetData data) {
        PlayerTipsMsg_1011 msg = new PlayerTipsMsg_1011(data);
        // Type 1 reads sc_item_list as id/count pairs and joins them as "id*num", dropping the
        // trailing comma; for example, ["101","2","205","1"] gives "101*2,205*1". Type 2 formats
        // sc_arg_list into the text. Type 3 opens the ticker and fills it in the open callback.
        if (msg.sc_type == 1) {
            string message = "";
            for (int i = 0; i < msg.sc_item_list.Count; i += 2) {
                string itemId = msg.sc_item_list[i];
                string num = msg.sc_item_list[i + 1];
                message += itemId + "*" + num + ",";
            }
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent((int)msg.sc_content_id, message.TrimEnd(',')), 2f);
        } else if (msg.sc_type == 2) {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent((int)msg.sc_content_id, msg.sc_arg_list.ToArray()), 2f);
        } else if (msg.sc_type == 3) {
            Singleton<NoticeTickerView>.Instance.OpenView(0, () => {
                Singleton<NoticeTickerView>.Instance.UpdateNotice(TLanguage.GetContent((int)msg.sc_content_id, msg.sc_arg_list.ToArray()));
            });
        }
    }

    private void Cmd1012_LoginRepeat(INetData data) {
        // Setting isLogout also stops NetTryReconnect from retrying; the only button force-quits
        // the game.
        World.isLogout = true;
        Singleton<ConfirmView>.Instance.ShowSure(TLanguage.GetContent(240158), ConfirmBtnType.Exit, () => {
            SDKCallback.Instance.ForceQuitGame();
        }, true);
    }

    private void Cmd1013_SeasonOverMsg(INetData data) {
        SeasonOverMsg_1013 msg = new SeasonOverMsg_1013(data);
        // During battle, the message is serialized to JSON and sent with 1014 flag 1.
        // Cmd1014_SeasonCacheMsg reads the same sc_season, sc_score and sc_ballon fields back from
        // cache_data.
        if (World.isInBattle) {
            JsonData j_msg = JsonMapper.ToJson(msg);
            string json = j_msg.ToString();
            Send1014_MessageCacheMsg(1, json);
        } else
            Singleton<SeasonOverView>.Instance.ShowView(msg.sc_season, msg.sc_score, msg.sc_ballon);
    }
    private void Cmd1014_SeasonCacheMsg(INetData data) {
        MessageCacheMsg_1014 msg = new MessageCacheMsg_1014(data);
        JsonData j_msg = JsonMapper.ToObject(msg.cache_data);
        // Each field is parsed as an int and then narrowed to the type that ShowView expects.
        ushort season = (ushort)int.Parse(j_msg["sc_season"].ToString());
        uint score = (uint)int.Parse(j_msg["sc_score"].ToString());
        int ball = int.Parse(j_msg["sc_ballon"].ToString());
        Singleton<SeasonOverView>.Instance.ShowView(season, score, ball);
    }
    private void Cmd1015_ServerUpdateKick(INetData data) {
        ServerUpdateKickMsg_1015 msg = new ServerUpdateKickMsg_1015(data);
        // isKick blocks NetLinkFail and NetTryReconnect. The repeating 1000 timer shows 30, 29 …
        // 0. When time reaches -1 the timer is deleted, Time.timeScale is set to 0 to freeze the
        // game, and an exit-only dialog opens.
        World.isKick = true;
        int time = 30;
        uint timeId = 0;
        timeId = TimerHeap.AddTimer(0, 1000, () => {
            if (time < 0) {
                TimerHeap.DelTimer(timeId);
                Time.timeScale = 0.0f;
                Singleton<ConfirmView>.Instance.ShowSure(240370, ConfirmBtnType.Exit, () => {
                    SDKCallback.Instance.ForceQuitGame();
                }, true, false);
            } else {
                Singleton<NotifyView>.Instance.ShowMiddleDontClose(TLanguage.GetContent(240369, time));
                time--;
            }
        });
    }
    private void Cmd1017_UpdatePlayerFightStat(INetData data) {
        UpdatePlayerFightStatMsg_1017 msg = new UpdatePlayerFightStatMsg_1017(data);
        // A flag of 1 marks a game player; the server list is rebuilt if the login view is open.
        World.isGamePlayer = (msg.sc_flag == 1 ? true : false);
        if (Singleton<LoginView>.Instance.isOpened) {
            Singleton<LoginView>.Instance.InitServerList();
        }
    }
    private void Cmd1018_AlterPlayerUpdateLogMsg(INetData data) {
        AlterPlayerUpdateLogMsg_1018 msg = new AlterPlayerUpdateLogMsg_1018(data);
        OutLog.Info(this, msg.ToString());
        // Each 1018 message flips isOpenData, whatever the message contains.
        World.tswitch.isOpenData = !World.tswitch.isOpenData;
    }
    private void Cmd1019_BanPlayerLoginAlter(INetData data) {
        BanPlayerLoginAlterMsg_1019 msg = new BanPlayerLoginAlterMsg_1019(data);
        OutLog.Debug(this, msg.ToString());
        // isBan blocks reconnect and link-failure handling; the dialog can only quit the game.
        World.isBan = true;
        Singleton<WaitingView>.Instance.CloseView(0f);
        Singleton<ConfirmView>.Instance.ShowSure(240664, ConfirmBtnType.Exit, () => {
            SDKCallback.Instance.ForceQuitGame();
        }, true, false);
    }
    private void Cmd1020_NewPlayerVoice(INetData data) {
        NewPlayerRequestVoiceMsg_1020 msg = new NewPlayerRequestVoiceMsg_1020(data);
        // Clears the request guard first, then adds each voice to RobotManager with type 0.
        isReqVoiceList = false;
        foreach (PVoiceInfo voice in msg.sc_voice) {
            PlayerVoiceData playerVoice = new PlayerVoiceData();
            playerVoice.pid = voice.pid;
            playerVoice.type = 0;
            playerVoice.name = voice.name;
            playerVoice.vcode = voice.http_txt;
            playerVoice.content = voice.chat_txt;
            playerVoice.path = UnityEngine.Application.persistentDataPath + "/audio/" + voice.http_txt + ".amr";     
            Singleton<RobotManager>.Instance.AddVoice(playerVoice);                      
        }
    }
    private void Cmd1023_FreeVoiceCount(INetData data) {
        ChatRemainDayFreeNumMsg_1023 msg = new ChatRemainDayFreeNumMsg_1023(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<SpeechModel>.Instance.freeTalkCount = msg.sc_remain_num;
    }
    private void Cmd1024_ClutterPushMsg(INetData data) {
        // The pushed message is only logged.
        ClutterPushMsg_1024 msg = new ClutterPushMsg_1024(data);
        OutLog.Debug(this, msg.ToString());
    }

    private void Cmd1024_UploadTodayBestMsg(INetData data) {
        UploadTodayBestMsg_1025 msg = new UploadTodayBestMsg_1025(data);
        // The server acknowledged the upload, so the cached best length and its date are cleared.
        SettingCfg.cacheBestLength = 0;
        SettingCfg.cacheBestLengthDate = "";
    }

    //网络连接成功
    private void NetLinkOk(bool isReconnect, SocketType type) {
        // On any reconnect, the countdown timer is stopped and the middle notice is hidden after a
        // short delay.
        if (isReconnect) {
            TimerHeap.DelTimer(tryConnectTimerId);
            TimerHeap.AddTimer(30, 0, () => {
                Singleton<NotifyView>.Instance.HideMiddle();
            });
        }
        switch (type) {
            case (SocketType.MainSocket):
                // On the first connect, a delayed callback sends login 1000 with account,
                // timestamp, token, key and phone info. Judge clients skip 1000; they refresh the
                // watch list, close the waiting view and enable heartbeats instead.
                if (!isReconnect) {
                    int time = 30;
                    int count = 0;
                    System.Action cb = () => {
                        MemoryStream stream = new MemoryStream();
                        string phoneInfoJson = PhoneUtil.GetPhoneInfoJson();
                        OutLog.Important("game start:NetLinkOk,Send_1000, phoneInfo:" + phoneInfoJson, false);
                        if (World.IsJudge) {
                            Singleton<WatchView>.Instance.RefreshList();
                            Singleton<WaitingView>.Instance.CloseView(0f);
                            NetManager.Instance.canSendHeartbeat = true;
                        } else {
                            OutLog.UploadEventCode("6300");
                            OutLog.Debug(this, new object[] { Singleton<LoginModel>.Instance.platformAccount, ServerTime.Instance.Timestamp.ToString(), phoneInfoJson });
                            LoginModule_10.Send_1000(stream, Singleton<LoginModel>.Instance.platformAccount, ServerTime.Instance.Timestamp.ToString(), Singleton<LoginModel>.Instance.token, "LOGIN_KEY_PLACEHOLDER", phoneInfoJson);
                        }
                    };
                    TimerHeap.AddTimer((uint)time, count, () => { 
                        cb();                        
                    });
                } else {
                    // On reconnect, judge clients refresh after a delay and break out of the
                    // switch, which skips the 1004 send below. Other clients send reconnect
                    // request 1005, whose result arrives in Cmd1005_ReconnectResult.
                    TimerHeap.DelTimer(tryConnectTimerId);
                    if (World.IsJudge) {
                        TimerHeap.AddTimer(30, 0, () => {
                            if (Singleton<WatchView>.Instance.isOpened) Singleton<WatchView>.Instance.RefreshList();
                            Singleton<NotifyView>.Instance.CloseView(0f);
                            NetManager.Instance.canSendHeartbeat = true;
                        });
                        break;
                    } else {
                        LoginModule_10.Send_1005(new MemoryStream(), Singleton<LoginModel>.Instance.platformAccount);
                    }
                }
                // Runs on a first connect and on a non-judge reconnect. It sends 1004, marks first
                // data init for non-judge clients and checks the cached best length.
                LoginModule_10.Send_1004(new MemoryStream());
                if (!World.IsJudge) Singleton<PersonCenterModule>.Instance.isFirstInitData = true;
                Singleton<RobotManager>.Instance.CheckUpdateCacheBestLength();
                break;
            case (SocketType.FightSocket):
                // The fight socket identifies itself with 1010 and the pid. After a delay, a
                // pending team-invite answer or friend-room entry is resent if its ResendFlag is
                // set, and the flag is then cleared.
                OutLog.Info(this, "game start:fight socket Link OK,Send_1010,pid=" + World.pid);
                LoginModule_10.Send_1010(new MemoryStream(), World.pid);
                TimerHeap.AddTimer(300, 0, () => {
                    if (Singleton<TeamModel>.Instance.ResendFlag) {
                        Singleton<TeamControl>.Instance.Send1707_AnsInviteMsg(
                            Singleton<LoginModel>.Instance.userName,
                            Singleton<TeamModel>.Instance.lasCfgid,
                            1,
                            Singleton<TeamModel>.Instance.lasTeamId,
                            Singleton<TeamModel>.Instance.lasInviteId
                        );
                        Singleton<TeamModel>.Instance.ResendFlag = false;
                    }
                    if (Singleton<FriendControl>.Instance.ResendFlag) {
                        FriendControl control = Singleton<FriendControl>.Instance;
                        control.Send1609_EnterFriendRoom(control.enterPid, control.enterRoom, 0);
                        control.ResendFlag = false;
                    }
                });
                break;
        }
    }

    //网络连接失败
    private void NetLinkFail(bool isReconnect, SocketType type) {
        // The kick, ban, AI-battle and GM disconnect-test checks return before the countdown timer
        // is deleted, so in those cases a running countdown continues. The login and background
        // checks come after the deletion.
        if (World.isKick || World.isBan) return;
        if (World.isInAIBattle) return;
        if (GmCfg.disconnectTime > 0) return;

        TimerHeap.DelTimer(tryConnectTimerId);

        if (!Singleton<LoadingView>.Instance.isLogin) return;
        if (PhoneUtil.isInBackground) return;

        if (World.socket.IsUseBgp()) {
            OutLog.UploadApmCode("1201", "tcp");
        }

        // After a failed reconnect, the delayed callback hides the notice. On non-DJ versions it
        // also offers a return to the login screen (code 1102), but only for main or watch sockets
        // and only when the loading view is not open.
        if (isReconnect) {
            int time = 30;
            int count = 0;
            System.Action cb = () => {
                Singleton<NotifyView>.Instance.HideMiddle();
                if (!Singleton<LoadingView>.Instance.isOpened) {
                    if (!World.IsDJVersion() && (type == SocketType.MainSocket || type == SocketType.WatchSocket)) {
                        Singleton<ConfirmView>.Instance.ShowSure("网络已断开，返回登录界面重新登录",
                            ConfirmBtnType.Cancel,
                            () => {
                                LoginAgain(CodeConst.GetCodeShowMsg("1102", ""));
                            },
                            true);
                    }
                }
            };
            TimerHeap.AddTimer((uint)time, count, () => {
                cb();
            });
        } else {
            // After a failed first connect, the waiting view closes; the "cannot connect" notice
            // appears only for the main socket outside battle.
            int time = 30;
            int count = 0;
            System.Action cb = () => {
                if (!Singleton<LoadingView>.Instance.isOpened) {
                    Singleton<WaitingView>.Instance.CloseView(0f);
                    if (!World.isInBattle && type == SocketType.MainSocket) {                        
                        Singleton<NotifyView>.Instance.ShowMiddleAutoClose("无法连接到服务器", 2f);
                    }
                }
            };
            TimerHeap.AddTimer((uint)time, count, () => {
                cb();
            });
        }
    }

    /// <summary>
    /// Resets to the login screen: it marks logout, marks the SDK login incomplete, clears scene
    /// entities and closes views. Myself_Leave_Scene fires only if MainView was open, which is why
    /// the check comes before MainView closes. The text is passed to SdkLoginStats once the loading
    /// view opens.
    /// </summary>
    public void LoginAgain(string text) {
        World.isLogout = true;
        SDKManager.isLoginComplete = false;
        SceneManager.Instance.RemoveAllEntityButMyself();
        Singleton<ConfirmView>.Instance.CloseView(0f);
        Singleton<ChestView>.Instance.CloseView(0f);
        Singleton<SnakeDetailView>.Instance.CloseView(0f);
        Singleton<MysteryShopView>.Instance.CloseView(0f);
        Singleton<LoginView>.Instance.CloseView(0f);
        if (Singleton<MainView>.Instance.isOpened) EventDispatcher.TriggerEvent(GameEvent.Myself_Leave_Scene);
        Singleton<MainView>.Instance.CloseView(0f);
        Singleton<LoadingView>.Instance.OpenView(0f, () => {
            Singleton<LoadingView>.Instance.SdkLoginStats(false, text);
        });

    }

    private void NetTryReconnect(SocketType type) {
        // No reconnect during the GM disconnect test, after logout, a kick or a ban, in the
        // background, or before login has finished.
        if (GmCfg.disconnectTime > 0) return;
        if (World.isLogout || World.isKick || World.isBan || World.isRunInBackgroud) return;
        if (!Singleton<LoadingView>.Instance.isLogin) return;
        if (PhoneUtil.isInBackground) return;
        // In an AI battle, a DJ network check is flagged; the reconnect goes ahead unless a battle
        // is also in progress.
        if (World.isInAIBattle) {
            Singleton<LoginView>.Instance.needCheckDJNet = true;
            if (World.isInBattle) return;
        }

        // Throttles reconnects per socket type. The first request records the time, and later ones
        // within 5 seconds are dropped without updating it. For example, requests at 10.0 and 13.0
        // mean the second is dropped; a request at 15.5 is accepted and resets the time.
        if (!socketReconnectTime.ContainsKey(type)) {
            socketReconnectTime[type] = UnityEngine.Time.realtimeSinceStartup;
        } else {
            if (UnityEngine.Time.realtimeSinceStartup - socketReconnectTime[type] < 5.0f) {
                return;
            }
            socketReconnectTime[type] = UnityEngine.Time.realtimeSinceStartup;
        }

        // Starts the visible countdown, which runs only for the main socket. With
        // netTryConnectTime 10, the callback makes tryTime 9. After 2000 the timer ticks every
        // 1000, showing 9 down to 1. On the next tick tryTime is 0: the timer stops, and non-DJ
        // versions set logout and offer a return to the login screen with code 1103.
        System.Action tryConnectCallback = () => {
            TimerHeap.DelTimer(tryConnectTimerId);
            if (!World.IsDJVersion()) Singleton<NotifyView>.Instance.ShowMiddleDontClose("网络已断开，正在帮您重连中");
            tryTime--;
            tryReconnectCount++;
            OutLog.UploadApmCode("30", tryReconnectCount.ToString());
            tryConnectTimerId = TimerHeap.AddTimer(2000, 1000, () => {
                if (tryTime <= 0) {
                    TimerHeap.DelTimer(tryConnectTimerId);
                    Singleton<NotifyView>.Instance.HideMiddle();
                    if (!World.IsDJVersion()) {
                        World.isLogout = true;
                        Singleton<ConfirmView>.Instance.ShowSure("重连失败，返回登录界面重新登录",
                            ConfirmBtnType.Cancel,
                            () => {
                                LoginAgain(CodeConst.GetCodeShowMsg("1103", ""));
                            },
                            true);
                    }
                } else {
                    string str = "";
                    if (!AppStart.IsFormalServer && World.socket.IsUseBgp()) str = "(启用BGP)";
                    if (!World.IsDJVersion()) Singleton<NotifyView>.Instance.ShowMiddleDontClose(string.Format("正在重连中...剩余 {0} 秒" + str, tryTime));
                    tryTime--;
                }
            });
        };

        switch (type) {
            case (SocketType.MainSocket):
                // The main socket clears heartbeats, reconnects, clears scene entities and starts
                // the countdown. The fight and watch sockets reconnect with no countdown UI, and
                // the watch socket only while watching.
                World.socket.ClearHeartbeatCount();
                tryTime = World.cfg.netTryConnectTime;
                World.socket.Reconnect(tryTime);
                SceneManager.Instance.RemoveAllEntityButMyself();
                tryConnectCallback();
                break;
            case (SocketType.FightSocket):
                World.fightSocket.ClearHeartbeatCount();
                tryTime = World.cfg.netTryConnectTime;
                World.fightSocket.Reconnect(tryTime);
                break;
            case (SocketType.WatchSocket):
                if (Singleton<WatchManager>.Instance.IsWatching) {
                    World.watchSocket.ClearHeartbeatCount();
                    tryTime = World.cfg.netTryConnectTime;
                    World.watchSocket.Reconnect(tryTime);
                }
                break;
        }
    }
}
