/*
 * Receives string callbacks from the native platform SDK and turns each into game state: SDK init,
 * update checks, login and logout, payment, voice recording and download, sharing, device info,
 * network changes, the process scan, location, the chat SDK and gamepad input. Most handlers take
 * one string, often with fields joined by '$' or ','. They read those fields by position, write
 * static fields on SDKManager, SDKConst, PhoneUtil or World, and call singleton views and models.
 * Awake publishes the component through the static Instance. Init completion moves startup on to
 * World.main.Start9_SdkLogin, and login completion moves it on to Start10_ServerVerify.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

namespace Com.SDK
{
    /// <summary>
    /// Apart from Awake, every method is a public handler or a private filter and helper used by
    /// those handlers. Only the voice and network handlers keep state between calls, in the fields
    /// below.
    /// </summary>
    public class SDKCallback : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so it is null until this component has awoken, and a later Awake on
        /// another instance replaces it.
        /// </summary>
        public static SDKCallback Instance;
        /// <summary>
        /// Counts SDK init attempts, starting from 1. A failed init retries while the count is
        /// below 10, so the error dialog appears on the tenth failure, after nine retries.
        /// </summary>
        int checkSdkInitCount = 1;
        /// <summary>
        /// Number of polling ticks in UpdateVoice that found no speech-to-text result yet. It is
        /// reset each time UpdateVoice starts.
        /// </summary>
        int waitCount = 0;
        /// <summary>
        /// Id of the polling timer started by UpdateVoice. It starts at uint.MaxValue before any
        /// timer exists, and every UpdateVoice passes the current value to DelTimer before doing
        /// anything else.
        /// </summary>
        uint baiduToTextTimer = uint.MaxValue;
        /// <summary>
        /// Maps a voice download key to the error text of its first failure.
        /// ReceiveDownloadVoiceErr adds an entry before its single retry, and a later success or
        /// second failure removes it.
        /// </summary>
        private Dictionary<string, string> voiceCountDic = new Dictionary<string, string>();
        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// sdk初始化完成
        /// </summary>
        /// <param name="msg"></param>
        public void SdkInitComplete(string msg)
        {
            // Expected '$' fields: platform id, platform tag, game id, status, then optional raw
            // platform id, raw tag, and two channel ids.
            string[] splitMsg = msg.Split('$');
            // Split on an empty string still returns one element, so an empty message is caught by
            // IsNullOrEmpty rather than by the length check.
            if (string.IsNullOrEmpty(msg) == true || splitMsg == null || splitMsg.Length <= 0)
            {
                OutLog.Important("game start:sdk init failed:count=" + checkSdkInitCount);
                if (checkSdkInitCount < 10)
                {
                    checkSdkInitCount++;
                    // Asks the SDK to initialise again after a delay of 1000. The outcome comes
                    // back through this handler or SdkInitFail.
                    TimerHeap.AddTimer(1000, 0, () => { SDKManager.SDKInit(); });
                }
                else
                {
                    OutLog.Error(null, "sdk init error,platform=" + Application.bundleIdentifier + ",count=" + checkSdkInitCount);

                    var code = "1115";
                    OutLog.UploadErrorCode(code, "sdk init error,platform=" + Application.bundleIdentifier + ",count=" + checkSdkInitCount);
                    // The error code 1115 is both uploaded and shown in the dialog text, and the
                    // confirm button restarts the game.
                    Singleton<ConfirmView>.Instance.ShowSureCancel("未能正常初始化\n（1115）\n是否重新启动游戏？", ConfirmBtnType.Ok, () => { PhoneUtil.restartGame(); }, ConfirmBtnType.Cancel, null, true, "");

                }
            }
            else
            {
                OutLog.Important("game start:sdk init complete:count=" + checkSdkInitCount);
                // int.Parse throws if the first field is not numeric.
                SDKManager.fnPlatformId = int.Parse(splitMsg[0]);
                SDKManager.fnPlatformTag = splitMsg[1];
                SDKManager.fnGameId = splitMsg[2];
                // A status field of "0" marks the init as failed. Any other value counts as
                // success.
                SDKManager.isSdkInitFail = splitMsg[3] == "0" ? true : false;

                // The raw platform id defaults to the platform id. It is replaced only when the
                // message has more than four fields.
                SDKManager.fnRawPlatformId = SDKManager.fnPlatformId;
                if (splitMsg.Length>4)
                {
                    SDKManager.fnRawPlatformId = int.Parse(splitMsg[4]);
                    SDKManager.fnRawPlatformTag = splitMsg[5];
                }

                // The two channel ids are optional. When their fields are absent, the previous
                // values stay.
                if (splitMsg.Length > 6)
                {
                    SDKManager.syChannelId = splitMsg[6];
                }
                if (splitMsg.Length > 7)
                {
                    SDKManager.fnChannelId = splitMsg[7];
                }

                // A failed init only stops the loading view. Execution still reaches the SDK login
                // step below in both cases.
                if (SDKManager.isSdkInitFail) 
                {
                    OutLog.Error(this, "game start:sdk init fail!!!");
                    Singleton<LoadingView>.Instance.isStopLoading = true;
                }
                else
                {
                    OutLog.Important("game start:sdk init complete:fnPId=" + SDKManager.fnPlatformId + ",fnPTag=" + SDKManager.fnPlatformTag + ",fnGameId=" + SDKManager.fnGameId
                        + ",fnRawPId=" + SDKManager.fnRawPlatformId
                        + ",syChannel=" + SDKManager.syChannelId+",fnChannel="+SDKManager.fnChannelId);
                    Singleton<LoadingView>.Instance.isStopLoading = false;
                }
                // Time scale is restored to 1 before the next startup step.
                Time.timeScale = 1;
                OutLog.UploadEventCode("6120");
                World.main.Start9_SdkLogin();
            }
        }

        /// <summary>
        /// sdk初始化失败
        /// </summary>
        /// <param name="msg"></param>
        public void SdkInitFail(string msg)
        {
            OutLog.Error(this, "game start:sdk init fail2!!!");
            // Only sets the flag. Startup does not advance from here.
            SDKManager.isSdkInitFail = true;            
        }

        /// <summary>
        /// sdk强制退出游戏完成
        /// </summary>
        /// <param name="msg"></param>
        public void SdkExitComplete(string msg)
        {
            OutLog.Important("game start:sdk exit complete");
            // This handler and ReceiveQuitGame end the application as soon as the SDK reports it.
            Application.Quit();
        }
        #region 自动更新old
        /// <summary>
        /// 已经是最新版本
        /// </summary>
        /// <param name="msg"></param>
        public void NotNewVersion(string msg)
        {
            OutLog.Important("game start:version is lastest new");
            // The no-new-version path is the only one here that also sets isUpdateFinish.
            // Cancelling a normal update and a failed check only end the update phase.
            SDKManager.isUpdateFinish = true;
            AutoUpdateEnd();
        }

        /// <summary>
        /// SD卡不存在
        /// </summary>
        /// <param name="msg"></param>
        public void NotSDCard(string msg)
        {
            OutLog.Error(this, "check update:no sdcard:" + msg);
            // Does not call AutoUpdateEnd, so isUpdateEnd is not set by this path.
            SDKManager.isNoSdcard = true;            
        }

        /// <summary>
        /// 强制更新时放弃后的强制退出
        /// </summary>
        /// <param name="msg"></param>
        public void CancelForceUpdate(string msg)
        {
            OutLog.Important("check update:cancel force update");
            // Declining a forced update leaves the game, while declining a normal update only ends
            // the update phase.
            ForceQuitGame();
        }

        /// <summary>
        /// 有新版本时放弃
        /// </summary>
        /// <param name="msg"></param>
        public void CancelNormalUpdate(string msg)
        {
            OutLog.Important("check update:cancel normal update");
            AutoUpdateEnd();
        }

        /// <summary>
        /// 更新异常
        /// </summary>
        /// <param name="msg"></param>
        public void CheckVersionFailure(string msg)
        {
            OutLog.Error(this, "check update:check version failure:" + msg);
            Singleton<NotifyView>.Instance.ShowFlow("版本检测失败", 1f);
            OutLog.UploadErrorCode("1116", "sdk failed:" + msg);

            // The failure flag is set before AutoUpdateEnd, so code that waits for isUpdateEnd can
            // already read it.
            SDKManager.isCheckVersionFail = true;
            AutoUpdateEnd();
        }

        /// <summary>
        /// Shared end of the update check, reached from NotNewVersion, CancelNormalUpdate and
        /// CheckVersionFailure.
        /// </summary>
        void AutoUpdateEnd()
        {
            OutLog.Important("AutoUpdateEnd");
            SDKManager.isUpdateEnd = true;
        }

        /// <summary>
        /// 检查过程中网络异常
        /// </summary>
        /// <param name="msg"></param>
        public void NetWorkError(string msg)
        {
            OutLog.Error(this, "check update:network error:" + msg);
            // The only button on the dialog leads to ForceQuitGame.
            Singleton<ConfirmView>.Instance.ShowSure("网络链接错误", ConfirmBtnType.Sure, ForceQuitGame, true, "");
        }

        public void SsjjsyException(string msg)
        {
            OutLog.Error(this, "check update:SsjjsyException:" + msg);
        }
        #endregion

        #region 登录
        /// <summary>
        /// 登录成功
        /// </summary>
        /// <param name="msg"></param>
        public void LoginComplete(string msg)
        {
            OutLog.Important("game start:login complete");
            OutLog.UploadEventCode("6150");
            SDKManager.isLoginComplete = true;
            // Needs at least six '$' fields. They are handed to UpdateLoginInfo reordered as 3, 5,
            // 0, 1, 2, 4.
            string[] args = msg.Split('$');
            Singleton<LoginModel>.Instance.UpdateLoginInfo(args[3], args[5], args[0], args[1], args[2], args[4]);
            Singleton<LoginView>.Instance.isRandomName = false;
            Singleton<LoginView>.Instance.lastConnectAccount = "";

            // Server verification starts before the SDK assistant is shown.
            World.main.Start10_ServerVerify();
            SDKManager.SDKShowAssistant();
        }

        /// <summary>
        /// 切换账号成功
        /// </summary>
        /// <param name="msg"></param>
        public void LoginSwitchUserComplete(string msg)
        {
            OutLog.Important("game start:login switch user complete");
            string[] args = msg.Split('$');
            // Uses the same field order as LoginComplete.
            Singleton<LoginModel>.Instance.UpdateLoginInfo(args[3], args[5], args[0], args[1], args[2], args[4]);
            Singleton<LoginView>.Instance.isRandomName = false;
            Singleton<LoginView>.Instance.lastConnectAccount = "";
            // Clears state tied to the previous account before verifying the new one: other
            // players' billboards, the current fight, the family apply mark and the share,
            // month-sign and mail marks.
            BillboardManager.Instance.RemoveAllOther();

            Singleton<FightControl>.Instance.Send1104_LeaveFight();
            Singleton<FamilyModel>.Instance.ApplyMark = false;
            Singleton<LoginView>.Instance.UpdateShareMark(false);
            Singleton<LoginView>.Instance.UpdateMonthSignMark(false);
            Singleton<LoginView>.Instance.UpdateMailMark(false);

            EventDispatcher.TriggerEvent(GameEvent.Switch_User_Complete);
            World.main.Start10_ServerVerify();
        }

        /// <summary>
        /// 帐号注销成功
        /// </summary>
        /// <param name="msg"></param>
        public void LogoutComplete(string msg)
        {
            OutLog.Important("game start:logout complete");
            Singleton<LoginView>.Instance.isRandomName = false;
            Singleton<LoginView>.Instance.lastConnectAccount = "";
            SDKManager.isLoginComplete = true;
            BillboardManager.Instance.RemoveAllOther();
            // Unlike a user switch, logout sends the player back to login with a message and does
            // not start server verification.
            Singleton<LoginControl>.Instance.LoginAgain("账号已注销，请重新登录");
            Singleton<FightControl>.Instance.Send1104_LeaveFight();

            Singleton<FamilyModel>.Instance.ApplyMark = false;
            Singleton<LoginView>.Instance.UpdateShareMark(false);
            Singleton<LoginView>.Instance.UpdateMonthSignMark(false);
            Singleton<LoginView>.Instance.UpdateMailMark(false);
            EventDispatcher.TriggerEvent(GameEvent.Switch_User_Complete);
        }

        /// <summary>
        /// 登录失败
        /// </summary>
        /// <param name="errmsg"></param>
        public void LoginError(string errmsg)
        {
            OutLog.Info(this, "LoginError:" + errmsg);
            // Cancellation messages are neither uploaded nor shown.
            if (isIngoreMsg(errmsg) == false)
            {
                OutLog.UploadErrorCode("1100", errmsg);
                Singleton<LoadingView>.Instance.SdkLoginStats(false, CodeConst.GetCodeShowMsg("1100", errmsg));
            }
        }
        bool isIngoreMsg(string msg)
        {
            // Matches "取消" only as the whole message, and the other phrases anywhere in it. For
            // example, "用户取消登录" is caught by the first test.
            if (msg.IndexOf("用户取消登录") >= 0
                || msg.IndexOf("会员信息无效") >= 0
                ||msg=="取消"
                ||msg.IndexOf("用户取消")>=0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 登录取消
        /// </summary>
        /// <param name="msg"></param>
        public void LoginCancel(string msg)
        {
            OutLog.Important("LoginCancel");
            // Reports the failed SDK login to the loading view with a fixed re-login message.
            Singleton<LoadingView>.Instance.SdkLoginStats(false, "已取消登录，请重新登录");
        }

        /// <summary>
        /// 登录异常
        /// </summary>
        /// <param name="msg"></param>
        public void LoginException(string msg)
        {
            OutLog.Error(this, "LoginException:" + msg);
        }

        #endregion
        #region 系统

        /// <summary>
        /// 退出游戏
        /// </summary>
        public void QuitGame()
        {
            OutLog.Important("Application quit called");

            // In the Windows editor, or when RunMode is 0, the game quits directly. Otherwise only
            // the SDK's pre-quit step runs here, and the application stays open.
            if (Application.platform == RuntimePlatform.WindowsEditor || 0 == AppStart.RunMode)
            {
                Application.Quit();
            }
            else
            {
                SDKManager.SDKBeforeQuitGame();
            }
        }

        /// <summary>
        /// 调用sdk退出，强制退出
        /// </summary>
        public void ForceQuitGame()
        {
            OutLog.Important("Application force quit called");
            // Runs the SDK pre-quit step and then quits without waiting for any SDK callback.
            SDKManager.SDKBeforeQuitGame();
            Application.Quit();
        }

        /// <summary>
        /// 获得绑定手机号的返回值
        /// </summary>
        /// <param name="text"></param>
        public void GetBindPhoneReward(string text)
        {
            // An empty result is ignored, so the stored phone and the reward are left unchanged.
            if (string.IsNullOrEmpty(text) == false)
            {
                World.myInfo.bindPhone = text;
                
                Singleton<PersonCenterModule>.Instance.UpdateBindPhoneStatus();
                Singleton<ChestControl>.Instance.BindPhoneReward();
            }
        }

        public void GetBindPhoneInfo(string text)
        {
            // A reward is claimed only when no phone was stored before and a non-empty one
            // arrives. For example, "" followed by a number gives true, while an already stored
            // number gives false.
            bool isBindReward = string.IsNullOrEmpty(World.myInfo.bindPhone) && !string.IsNullOrEmpty(text);
            World.myInfo.bindPhone = text;
            Singleton<PersonCenterModule>.Instance.UpdateBindPhoneStatus();

            //有可能这个时候领取了奖励，而不是未绑定（未绑定直接领取）
            if (isBindReward) Singleton<ChestControl>.Instance.BindPhoneReward();
        }

        public void GetBindPhoneInfoUnBind(string text)
        {
            // Both the unbound and the failed answers clear the stored phone.
            World.myInfo.bindPhone = "";
        }

        public void GetBindPhoneInfoFail(string text)
        {
            World.myInfo.bindPhone = "";
        }
        #endregion
        
        /// <summary>
        /// 接收sdk支持的功能
        /// key=value
        /// </summary>
        /// <param name="text"></param>
        public void ReceiveFuncSupport(string text)
        {
            // Input "key=value", for example "3=1", sets isSurportShowBBS to true. Any value other
            // than "1" is false, and keys outside 1..9 are ignored.
            string[] split = text.Split('=');
            int key = int.Parse(split[0]);
            bool value = split[1] == "1"? true :false ;
            switch (key)
            {
                case 1:
                    SDKConst.isSurportHideFloatBar = value;
                    break;
                case 2:
                    SDKConst.isSurportLogout = value;
                    break;
                case 3:
                    SDKConst.isSurportShowBBS = value;
                    break;
                case 4:
                    SDKConst.isSurportShowFloatBar = value;
                    break;
                case 5:
                    SDKConst.isSurportShowGameCenter = value;
                    break;
                case 6:
                    SDKConst.isSurportPlatformExitDialog = value;
                    break;
                case 7:
                    SDKConst.isSurportShowUserCenter = value;
                    break;
                case 8:
                    SDKConst.isSurportSwitchUser = value;
                    break;
                case 9:
                    SDKConst.isSurportQQServices = value;
                    break;
            }
        }

        public void ReceiveOnPause(string text)
        {
            OutLog.Important("ReceiveOnPause");
            // Pauses that arrive before assets are initialised change nothing, including
            // pauseTime.
            if (World.main == null || World.main.isAssetInited == false) return;

            PhoneUtil.isInBackground = true;

            Singleton<ChatManager>.Instance.OpenOrCloseMsg(false);

            World.pauseTime = DateTime.Now.Second;
            // pauseTime ends up as realtimeSinceStartup in seconds, which ReceiveOnResume
            // subtracts from its own reading.
            World.pauseTime = Time.realtimeSinceStartup;
            
            Singleton<LoginControl>.Instance.Send1007_RunInBackgroud(true);
        }

        public void ReceiveOnResume(string text)
        {
            if (World.main == null || World.main.isAssetInited == false) return;
            

            PhoneUtil.isInBackground = false;

            // Chat messages are reopened only outside battle.
            if (World.isInBattle == false) Singleton<ChatManager>.Instance.OpenOrCloseMsg(true);

            World.backTime = Time.realtimeSinceStartup;
            Com.Net.NetManager.Instance.ResetCheckNetTime();
            Singleton<LoginControl>.Instance.Send1007_RunInBackgroud(false);

            // Seconds spent in the background, measured from the last recorded pause.
            float span = World.backTime - World.pauseTime;
            // Moves the cached server clock forward by the gap in milliseconds, for example 12.5 s
            // adds 12500. A serverTick of 0 is left as is.
            if (World.serverTick != 0) World.serverTick += (ulong)(span * 1000);
            OutLog.Important("ReceiveOnResume:time=" + CommonUtils.GetTimeForHMS((int) span));

            // After more than 180 s away, both sockets are closed and the player must log in
            // again.
            if (span > 180f)
            {
                World.socket.Close(false);
                World.fightSocket.Close(false);
                Singleton<LoginControl>.Instance.LoginAgain(CodeConst.GetCodeShowMsg("1104", ""));
                
            }
            else
            {
                // A shorter absence during battle that still exceeds cfg.onPauseDeadTime reports a
                // collision for the player's own id, but only when myself is the local player.
                if (World.cfg != null && World.isInBattle && span > World.cfg.onPauseDeadTime && World.myself.id == World.pid)
                {
                    Singleton<FightControl>.Instance.Send1408_SyncSnakeCollision(World.myself.id, 0);
                }
            }
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        /// <param name="text"></param>
        public void ReceiveQuitGame(string text)
        {
            Application.Quit();
        }

        public void OpenWebViewBack(string text)
        {
            OutLog.Important("OpenWebViewBack:" + text);
        }

        public void IsSupportPayBack(string text)
        {
            OutLog.Important("IsSupportPayBack:"+text);
            // Only the exact string "1" enables payment support.
            if (text == "1")
                SDKManager.isSupportPay = true;
            else
                SDKManager.isSupportPay = false;
        }

        public void PaySuccess(string text)
        {
            OutLog.Important("PaySuccess:" + text);
        }
        
        public void PayFailed(string text)
        {
            OutLog.Important("PayFailed:" + text);
            // Closes the waiting view that PayContinue opened.
            if (Singleton<WaitingView>.Instance.isOpened) Singleton<WaitingView>.Instance.CloseView();

            // '$' separators become commas before the cancel filter and the upload.
            text = text.Replace('$', ',');
            if (isIgnorePayFailedMsg(text) == false)
            {
                OutLog.UploadErrorCode("1216", text);
                Singleton<NotifyView>.Instance.ShowFlow(TLanguage.GetContent(240925), 1);
            }
        }

        bool isIgnorePayFailedMsg(string msg)
        {
            // Case-sensitive substring test for "取消" or "Cancel" anywhere in the message.
            if (msg.IndexOf("取消") > -1 || msg.IndexOf("Cancel") > -1)
                return true;
            return false;
        }
        

        public void PayContinue(string text)
        {
            OutLog.Important("PayContinue:" + text);
            // The waiting view stays open until PayFailed or PayCancel closes it.
            Singleton<WaitingView>.Instance.OpenView();
        }
        
        public void PayCancel(string text)
        {
            OutLog.Important("PayCancel:" + text);
            if (Singleton<WaitingView>.Instance.isOpened) Singleton<WaitingView>.Instance.CloseView();
        }

        public void takePhoto(string text)
        { 
            // The callback gives a file name relative to persistentDataPath.
            string filePathName = Application.persistentDataPath + "/" + text;
            OutLog.Important("takePhoto:" + filePathName);
            SDKManager.uploadImage(filePathName);
        }

        public void uploadImageSuccess(string text)
        {
            OutLog.Important("uploadImageSuccess:" + text);
            var type = SDKManager.takePhotoType;
            // Only an upload started for the person-center head updates the avatar. Other upload
            // types are only logged.
            if (type != TakePhotoType.PersonCenter)
                return;
            Singleton<PersonCenterModule>.Instance.UpdateMyHead(text);
        }

        public void uploadImageFail(string text)
        {
            OutLog.Important("uploadImageFail:" + text);
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240090), 2f);
        }

        /// <summary>
        /// 百度语音
        /// </summary>
        /// <param name="text"></param>
        public void ReceiveTalkText(string text)
        {
            // Appends rather than replaces, so partial results arriving in several callbacks
            // accumulate. UpdateVoice polls this value.
            SDKManager.speechToText+= text;
        }
        
        /// <summary>
        /// 百度语音初始化失败
        /// </summary>
        public void ReceiveSpeechInitError(string text)
        {
            OutLog.Important("ReceiveSpeechInitError:" + text);
            Singleton<ChatManager>.Instance.InitFailed();
        }
        /// <summary>
        /// 录音失败
        /// </summary>
        /// <param name="text"></param>
        public void TalkErr(string text)
        {
            // Restores game sound that was muted while recording.
            SoundManager.IsSilent = false;
            Singleton<ChatManager>.Instance.RecordFailed(text);
            Singleton<ChatModel>.Instance.RecordFailed(text);

            // A message containing "10118" shows no notice on a phone, but an emulator always
            // shows it. World.isEmulator comes from ReceiveDeviceID.
            if (text.IndexOf("10118") < 0 || World.isEmulator)
            {
                Singleton<NotifyView>.Instance.ShowFlow("录音失败", 1);
            }
        }
        /// <summary>
        /// 录音成功
        /// </summary>
        /// <param name="text"></param>
        public void EndTalk(string text)
        {
            UpdateVoice();
        }

        public void Pcm2AmrEnd(string text)
        {
            UpdateVoice();
        }

        public void UpdateVoice() 
        {
            // Shared by EndTalk and Pcm2AmrEnd. Deleting the previous timer first keeps at most
            // one poll running.
            waitCount = 0;
            TimerHeap.DelTimer(baiduToTextTimer);
            if (World.isInBattle)
            {
                // In battle the recording is uploaded at once, without speech-to-text.
                SDKManager.uploadVoice(World.pid.ToString(), Singleton<LoginModel>.Instance.serverId, PhoneUtil.voicePath);
            }
            else
            {
                BaiduVoiceProxy.Instance.SpeechToText(PhoneUtil.voicePath);

                // The timer is polled repeatedly after its first delay. Upload happens on the
                // first tick that sees text, or on the eleventh consecutive empty tick, when
                // waitCount reaches 11.
                baiduToTextTimer = TimerHeap.AddTimer(500, 200, () =>
                {
                    if (string.IsNullOrEmpty(SDKManager.speechToText))
                    {
                        waitCount++;
                        if (waitCount > 10)
                        {
                            TimerHeap.DelTimer(baiduToTextTimer);
                            SDKManager.uploadVoice(World.pid.ToString(), Singleton<LoginModel>.Instance.serverId, PhoneUtil.voicePath);//将语音直接转出来，结果为空字符
                        }
                    }
                    else
                    {
                        TimerHeap.DelTimer(baiduToTextTimer);
                        SDKManager.uploadVoice(World.pid.ToString(), Singleton<LoginModel>.Instance.serverId, PhoneUtil.voicePath);//将语音和转的结果一起传给服务器
                    }
                });
            }
        }

        public void PlayEndTalk(string text)
        {
            // Playback is over, so sound is unmuted and the views and models are told which voice
            // finished.
            SoundManager.IsSilent = false;
            Singleton<SpeechPlayView>.Instance.PlayTalkEnd();
            Singleton<ChatManager>.Instance.PlayFinish(text);
            Singleton<ChatModel>.Instance.PlayFinish(text);
        }
        
        /// <summary>
        /// pcm转mp3成功
        /// </summary>
        /// <param name="text"></param>
        public void pcmToMp3Success(string text)
        {                     
        }
        
        /// <summary>
        /// pcm转mp3失败
        /// </summary>
        /// <param name="text"></param>
        public void pcmToMp3Err(string text)
        {
            OutLog.Important("pcmToMp3Err:"+text);            
        }
        

        public void ReceiveUploadVoice(string text)
        {
            // The text is the uploaded voice id. Chat records it together with whatever
            // speechToText holds at this moment.
            SoundManager.IsSilent = false;
            //参数,语音ID
            Singleton<SpeechModel>.Instance.ReqPlayerTalk(text);
            Singleton<ChatManager>.Instance.RecordFinish(text, 5, SDKManager.speechToText);
            Singleton<ChatModel>.Instance.RecordFinish(text, SDKManager.speechToText);
            
        }

        public void ReceiveUploadVoiceErr(string text)
        {
            SoundManager.IsSilent = false;
            Singleton<ChatManager>.Instance.RecordFailed(text);
            Singleton<ChatModel>.Instance.RecordFailed(text);
            // The upload failure goes to the APM channel with code 1208.
            OutLog.UploadApmCode("1208", text);
        }

        /// <summary>
        /// 查询语音成功回调
        /// </summary>
        /// <param name="text"></param>
        public void ReceiveDownloadVoice(string text)
        {
            //参数,语音ID
            string[] arr = (text as string).Split(',');
            // The first comma field is the speech id.
            string speechId = arr[0];
            // A success for a key that was retried uploads the stored first-failure text under
            // 1212 and clears the entry.
            if (voiceCountDic.ContainsKey(speechId))
            {
                OutLog.UploadApmCode("1212", voiceCountDic[speechId]);
                voiceCountDic.Remove(speechId);
            }
            Singleton<SpeechModel>.Instance.DownloadVoiceHandle(speechId);
            //聊天模块        
            Singleton<ChatManager>.Instance.RecordDownloadFinish(speechId);
            Singleton<ChatModel>.Instance.DownVoiceFinish(speechId);
        }

        public void ReceiveDownloadVoiceErr(string text)
        {
            //参数,语音ID+iOS sdk下载语音jsont
            string[] args = text.Split('$');
            string jsonReslut = "";
            if (args != null && args.Length > 1)
            {
                text = args[0];
                jsonReslut = args[1];
            }

            int index = text.IndexOf("me.example/");
            if (index > -1)
            {
                text = text.Substring(0, index + 10);
            }
            if (string.IsNullOrEmpty(jsonReslut)) return;

            // A second failure for a key already retried drops it and uploads 1211, so each key
            // gets at most one retry.
            if (voiceCountDic.ContainsKey(jsonReslut))
            {
                voiceCountDic.Remove(jsonReslut);
                OutLog.UploadApmCode("1211", text);
            }
            else
            {
                // The first failure waits 500 and then stores key to text, replacing any old
                // entry, before asking SpeechModel to download again. The key and text reach the
                // lambda as extra timer arguments.
                TimerHeap.AddTimer(500, 0, (string code, string info) =>
                {
                    if (voiceCountDic.ContainsKey(code))
                    {
                        voiceCountDic.Remove(code);
                    }
                    voiceCountDic.Add(code, info);
                    Singleton<SpeechModel>.Instance.RedownloadVoice(code);
                }, jsonReslut, text);
            }
        }      
       
        #region SDK分享相关
        public void GetShareInfoSuccess(string text)
        {
            // Needs five '$' fields: share type, image path, title, description and URL tail.
            // SetShareData takes the image path after the description.
            string[] texts = text.Split('$');
            string resShareType = texts[0];
            string imgPath = texts[1];
            string title = texts[2];
            string desc = texts[3];
            string urlLast = texts[4];

            Singleton<ShareView>.Instance.SetShareData(resShareType, title, desc, imgPath, urlLast);
        }

        public void GetShareInfoFail(string text)
        {
            OutLog.Important("GetShareInfoFail: " + text);
        }

        public void ShareSuccess(string text)
        {
            OutLog.Important("ShareSuccess:" + text);
            // Share results are logged to the server as 1 for success and 0 for failure, here and
            // in the photo handlers.
            Singleton<LoginModel>.Instance.UploadShareInfoLog(1, text);            
        }

        public void ShareFail(string text)
        {
            OutLog.Important("ShareFail:" + text);
            Singleton<LoginModel>.Instance.UploadShareInfoLog(0, text);            
        }

        public void ShareCancel(string text)
        {
            OutLog.Important("ShareCancel:" + text);
        }

        public void ShareTextSuccess(string text)
        {
            OutLog.Important("ShareTextSuccess:" + text);
        }

        public void ShareTextFail(string text)
        {
            OutLog.Important("ShareTextFail:" + text);
        }

        public void ShareInitData(string text)
        {
            OutLog.Important("ShareInitData:" + text);
        }

        public void SharePhotoSuccess(string text)
        {
            OutLog.Important("SharePhotoSuccess:" + text);
            Singleton<LoginModel>.Instance.UploadShareInfoLog(1, text);            
        }

        public void SharePhotoFail(string text)
        {
            OutLog.Important("SharePhotoFail:" + text);
            Singleton<LoginModel>.Instance.UploadShareInfoLog(0, text);            
        }

        public void MakeSharePhotoSuccess(string text)
        {
            // The generated image reference goes straight on to the photo share call.
            SDKManager.sdkSharePhoto(text);
        }

        public void MakeSharePhotoFail(string text)
        {
            OutLog.Important("MakeSharePhotoFail:" + text);
        }

        public void ClickShareTo(string text)
        {
            OutLog.Important("ClickShareTo:" + text);
        }
        #endregion
        #region 终端参数
        /// <summary>
        /// 接收设备id
        /// </summary>
        /// <param name="str"></param>
        public void ReceiveDeviceID(string str)
        {
            // The device id and the other terminal values below are stored as received in
            // PhoneUtil, without validation.
            PhoneUtil.deviceID = str;

            World.isEmulator = string.IsNullOrEmpty(str) || str == "000000000000000";
        }

        /// <summary>
        /// 接收运营商
        /// </summary>
        /// <param name="str"></param>
        public void ReceiveOperator(string str)
        {
            PhoneUtil.mno = str;
            
        }

        /// <summary>
        /// 接收网络类型
        /// </summary>
        /// <param name="str"></param>
        public void ReceiveNetWorkType(string str)
        {
            PhoneUtil.nm = str;
        }
        /// <summary>
        /// 接收屏幕分辨率
        /// </summary>
        /// <param name="str"></param>
        public void ReceiveWeithAndHeight(string str)
        {
            PhoneUtil.screen = str;
        }
        /// <summary>
        /// 接收系统版本
        /// </summary>
        /// <param name="str"></param>
        public void ReceiveOSVersion(string str)
        {
            PhoneUtil.os_version = str;
        }
        /// <summary>
        /// 接收系统名字
        /// </summary>
        /// <param name="str"></param>
        public void ReceiveOSName(string str)
        {
            PhoneUtil.os = str;
        }
        /// <summary>
        /// 接收手机厂商
        /// </summary>
        /// <param name="str"></param>
        public void ReceivePhoneBrand(string str)
        {
            PhoneUtil.phoneBrand = str;
        }
        /// <summary>
        /// 接收手机类型
        /// </summary>
        /// <param name="str"></param>
        public void ReceivePhoneType(string str)
        {
            PhoneUtil.phoneType = str;
        }
        
        #endregion
        #region 进程检查
        /// <summary>
        /// The last reported network type. A repeated identical report is ignored, and the empty
        /// start value means the first non-empty report always acts.
        /// </summary>
        private string lastNetworkType = "";
        /// <summary>
        /// 接受网络状态变化通知
        /// </summary>
        /// <param name="str"></param>
        public void ReceiveNetworkType(string str)
        {
            if (lastNetworkType == str) return;
            lastNetworkType = str;
            OutLog.Important("wifi change: " + str);
            // Only the exact string "WIFI" counts as Wi-Fi.
            if (str == "WIFI")
            {
                World.isWifi = true;
            }
            else
            {
                World.isWifi = false;
            }
            // After a delay of 800, only the main socket is closed and a reconnect is requested
            // for it. The fight socket is left alone.
            TimerHeap.AddTimer(800, 0, () =>
            {
                World.socket.Close(false);
                EventDispatcher.TriggerEvent<Com.Net.SocketType>(Com.Net.NetEvent.NetTryReconnect, Com.Net.SocketType.MainSocket);
            });
        }
        /// <summary>
        /// 接受进程检查的进程运行信息，现阶段返回的是检查作弊工具
        /// </summary>
        /// <param name="str"></param>
        public void ReceiveProcessInfo(string str)
        {
            bool haveCheatTool = false;
            // The raw report is kept in its original case. The matching below uses a lower-cased
            // copy.
            PhoneUtil.processInfo = str;
            str = str.ToLower();
            //分析处理进程检测结果
            string[] lines = str.Split('\n');
            StringBuilder sbResult = new StringBuilder();
            string[] split;
            string lineStr;
            string targetPkgname;
            TCheatTool check;
            foreach (string pInfo in lines)
            {
                lineStr = pInfo;
                if (lineStr.IndexOf("splitline") > -1)
                {
                    break; //分割行
                }
                split = lineStr.Split('|');
                if (split == null || split.Length < 2) continue;

                if (split[0] != "0") continue;
                targetPkgname = split[1];
                check = TCheatTool.CheckIsCheatTool(targetPkgname);
                if (check != null)
                {
                    haveCheatTool = true;
                    // Each hit adds the tool name and the full line to the log text.
                    sbResult.AppendFormat("{0}（{1}）\n", check.name, lineStr);
                }
            }

            if (haveCheatTool)
            {
                int count = 0;
                // A per-account counter in PlayerPrefs. An empty value counts as 0, so a stored
                // "2" becomes "3".
                string itemKey = string.Format("OpenCheakCount={0}", Singleton<LoginModel>.Instance.platformAccount);
                string itemInfo = PlayerPrefs.GetString(itemKey);
                if (itemInfo != null && !itemInfo.Equals(string.Empty))
                {
                    count = int.Parse(itemInfo);
                }
                count++;
                PlayerPrefs.SetString(itemKey, count.ToString());
                Debug.LogError("检测到玩家开启作弊软件（累计" + count + "次）：\n" + sbResult.ToString());
                string msg = "检测到作弊软件运行，您的账号已被列入黑名单，请卸载相关软件后再重新登录";
                // The only button force-quits the game.
                Singleton<ConfirmView>.Instance.ShowSure(msg, ConfirmBtnType.Sure, ()=> ForceQuitGame(), true, "");

            }
        }
        #endregion
        #region 定位相关
        /// <summary>
        /// 定位地址变化
        /// </summary>
        /// <param name="text"></param>
        public void updateLocation(string text)
        {
            OutLog.Important("updateLocation:" + text);
            // Needs six comma fields: latitude, longitude, nation, province, city, address.
            string[] arr = text.Split(',');

            World.myInfo.lbsLatitude = arr[0];
            World.myInfo.lbsLongtitude = arr[1];
            World.myInfo.lbsNation = arr[2];
            World.myInfo.lbsProvince = arr[3];
            World.myInfo.lbsCity = arr[4];
            World.myInfo.lbsAddress = arr[5];

            // The person center receives only the province and the coordinates.
            Singleton<PersonCenterModule>.Instance.SdkLocationHandle(World.myInfo.lbsProvince, World.myInfo.lbsLatitude, World.myInfo.lbsLongtitude);


        }

        /// <summary>
        /// 定位失败
        /// </summary>
        /// <param name="text"></param>
        public void updateLocationFail(string text)
        {
            //北京纬度，经度
            OutLog.Important("updateLocationFail:" + text);

            // Clears the province and passes fixed fallback coordinates with an empty province.
            World.myInfo.lbsProvince = "";
            Singleton<PersonCenterModule>.Instance.SdkLocationHandle("", "39.91667", "116.41667");
        }

        #endregion

        #region 畅聊相关
        public void loginChatSdkBack(string text)
        {
            OutLog.Important("loginChatSdkBack:"+text);
            string[] arr = text.Split(',');
            // A first field of "1" sets the flag. Any other value leaves it unchanged.
            if (arr[0] == "1")
                SDKManager.isLoginSdkChat = true;
        }

        /// <summary>
        /// 网络链接状态监测
        /// </summary>
        /// <param name="text"></param>
        public void onConnectChange(string text)
        {
            OutLog.Important("onConnectChange:" + text);
        }

        public void onReceiveMsg(string text)
        {
            OutLog.Important("onReceiveMsg:"+text);
            // Fields are system count, friend count and type. Type 1 uses the friend count, and
            // any other type uses the system count. The mark shows when the chosen count is above
            // 0, so "0,3,1" turns it on and "0,3,2" turns it off.
            string[] arr = text.Split(',');
            int systemNo=int.Parse(arr[0]);
            int friendNo = int.Parse(arr[1]);
            int type = int.Parse(arr[2]);
            if(type==1)
            {
                if (friendNo > 0)
                    Singleton<LoginView>.Instance.UpdateSdkChatMark(true);
                else
                    Singleton<LoginView>.Instance.UpdateSdkChatMark(false);
            }
            else
            {
                if (systemNo > 0)
                    Singleton<LoginView>.Instance.UpdateSdkChatMark(true);
                else
                    Singleton<LoginView>.Instance.UpdateSdkChatMark(false);
            }
        }

        public void onSendMsg(string text)
        {

        }

        public void onClickHead(string text)
        {
            // The chat view is hidden before the person center opens for the player id in the
            // second field.
            string[] arr = text.Split(',');
            SDKManager.hideChatView();
            Singleton<PersonCenterModule>.Instance.OpenCenterView(ulong.Parse(arr[1]));
        }

        public void searchFriend(string text)
        {
            Singleton<FriendModel>.Instance.OpenFriendSearchView(FriendSearchType.Chat);
        }

        public void chatToResult(string text)
        { 

        }


        public void openChatViewBack(string text)
        {

        }

        public void updateRoleDataBack(string text)
        {
            OutLog.Important("updateRoleDataBack:"+text);
        }

        public void updateChatFollowBack(string text)
        {
            OutLog.Important("updateChatFollowBack:"+text);
        }

        public void startRecordVoice(string text)
        {
            // Recording and playback mute game sound, and the matching end handlers unmute it.
            SoundManager.IsSilent = true;
        }
        public void endRecordVoice(string text)
        {
            SoundManager.IsSilent = false;
        }

        public void startPlayVoice(string text)
        {
            SoundManager.IsSilent = true;
        }

        public void endPlayVoice(string text)
        {
            SoundManager.IsSilent = false;
        }

        public void joinChannelSuccess(string text)
        {
            OutLog.Important("joinChannelSuccess:"+text);
        }

        public void joinChannelFail(string text)
        {
            OutLog.Important("joinChannelFail:"+text);
        }

        public void exitChannelBack(string text)
        {
            OutLog.Important("exitChannelBack:"+text);
        }

        public void changeChannelNameBack(string text)
        {
            OutLog.Important("changeChannelNameBack:"+text);
        }
        #endregion
        public void ShowScorePanel() 
        {
            // Pushes the next date the score panel may appear. The start date is the stored
            // "{suid}-showTime" value or today, and the configured span in days is added to it. A
            // stored date D with a span of 7 becomes D plus 7 days, even if D is already past.
            World.isShowScorePanel = false;

            string today = DateTime.Now.ToString("yyyy-MM-dd");
            string key = string.Format("{0}-showTime", Singleton<LoginModel>.Instance.suid);
            if (PlayerPrefs.HasKey(key))
            {
                today = PlayerPrefs.GetString(key);
            }
            OutLog.Important(string.Format("key:{0}, time befor:{1}", key, today));


            DateTime time2 = Convert.ToDateTime(today);
            int span = TGlobalParam.GetInt("show_score_panel_time_span");
            DateTime next = time2.AddDays(span);
            string now = next.ToString("yyyy-MM-dd");
            
            PlayerPrefs.SetString(key, now);

            OutLog.Important(string.Format("new =========key:{0}, time befor:{1}", key, now));
        }

        public void SetScorePanelNeverShow()
        {
            World.isShowScorePanel = false;
            // Uses a separate "{suid}-showScorePanel" key holding "NeverShow", while showTime
            // stays untouched.
            PlayerPrefs.SetString(string.Format("{0}-showScorePanel", Singleton<LoginModel>.Instance.suid), "NeverShow");
        }
        
        public void ShowVersionTips()
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240469), 2f);
        }

        public void ShowAccountResetTips()
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose("帐号信息清空!", 2f);
        }

        #region 手柄
        //键盘按下的按键名
        public void HandshankButtonDown(string text)
        {
            // Only BUTTON_A is handled. It revives when the end view is open, otherwise it presses
            // speed if the main view is open.
            switch (text)
            {
                case "BUTTON_A":
                    if (Singleton<EndView>.Instance.isOpened) Singleton<EndView>.Instance.ReLive();
                    else if (Singleton<MainView>.Instance.isOpened) Singleton<MainView>.Instance.PressSpeed(true);
                    break;
                default:
                    break;
            }
        }

        //键盘松开的按键名
        public void HandshankButtonUp(string text)
        {
            switch (text)
            {
                case "BUTTON_A":
                    // Releasing BUTTON_A ends the speed press only while the main view is open.
                    if (Singleton<MainView>.Instance.isOpened) Singleton<MainView>.Instance.PressSpeed(false);
                    break;
                default:
                    break;
            }
        }

        //键盘按下软键盘代码
        public void HandshankPadDown(string text)
        {
        }

        //键盘松开软键盘代码
        public void HandshankPadUp(string text)
        {
        }

        public void HandshankStick(string text)
        {
            // Input "key,x,y". A 0,0 reading returns before any call, and only STICK_L moves the
            // joystick, with y negated: "STICK_L,0.5,0.25" becomes HandshankMove(0.5, -0.25).
            string[] arr = text.Split(',');
            string key = arr[0];
            float x = float.Parse(arr[1]);
            float y = float.Parse(arr[2]);
            if (x == 0 && y == 0) return;

            if (key == "STICK_L")
                UIJoyStick.HandshankMove(x, -y);
        }
        #endregion
    }
}
