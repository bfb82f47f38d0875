/*
 * Connects the game to the half-screen chat SDK. InitChat loads the face atlas and the chat
 * prefab, gives the SDK this object's delegates and its IAudioManager implementation, and then
 * logs in; ChatLoginOk marks the login and joins the world channel. Most public wrappers call the
 * SDK only after both the private init flag and the login flag are set, and return silently before
 * that. Voice recording and playback go through PhoneUtil. The isTalking and isPlaying flags gate
 * the finish and failure callbacks, so a result that arrives after a cancel or stop is dropped. A
 * horn send is checked through a static callback, which SetCheckHornUse later answers.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DORVOZA;
using DORVOZA.SDK;
using Com.Data;
using Com.SDK;
using DORVOZA.Common;
public class ChatManager : Singleton<ChatManager> , DORVOZA.IAudioManager
{
    /// <summary>
    /// Read during InitChat and passed to HalfScreenCanSpeakInit, so InitFailed must run before the
    /// chat prefab is wired up for it to have any effect.
    /// </summary>
    public bool isInited = true;
    
    /// <summary>
    /// Set by BeginRecord and cleared by CancelRecord, RecordFinish or RecordFailed. While it is
    /// false, both record callbacks return at once.
    /// </summary>
    public bool isTalking = false;
    /// <summary>
    /// Set by Play and cleared by Stop, PlayFinish or PlayFailed. PlayFailed reports to playFail
    /// only while it is true.
    /// </summary>
    public bool isPlaying = false;
    private Action<string> recordFail;
    private Action<string,int,string> endRecordCB;
    /// <summary>
    /// Voice codes waiting to be played. RecordDownloadFinish plays a code only while it is listed
    /// here and removes one entry each time, so codes nobody asked for are not played.
    /// </summary>
    public List<string> playVcodeList = new List<string>();
    private Action<string> playFail;
    /// <summary>
    /// The SDK calls this with a player id as text. During battle it only shows a timed notice.
    /// Otherwise it sets isOpenHomePage before opening the personal center. ulong.Parse throws if
    /// the id is not numeric.
    /// </summary>
    public Action<string> OpenHomePage = (string uuid) =>
    {
        if (World.isInBattle)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240667, 2f);
            return;
        }

        Singleton<ChatManager>.Instance.isOpenHomePage = true;
        Singleton<PersonCenterModule>.Instance.OpenCenterView(ulong.Parse(uuid));
    };
    /// <summary>
    /// Hides the half-screen chat, then opens the private-chat view for the parsed id.
    /// </summary>
    public Action<string> OpenChatView = (string uuid)=>
    {
        Singleton<ChatManager>.Instance.ShowOrHideView(false);
        Singleton<ChatModel>.Instance.OpenChatPmView(ulong.Parse(uuid));
    };
    /// <summary>
    /// Sends an add-focus request when isFocus is true and a remove-focus request when it is false.
    /// </summary>
    public Action<string, bool> Focus = (string uuid,bool isFocus)=>
    {
        if (isFocus)
            Singleton<FriendControl>.Instance.Send1603_AddFocus(ulong.Parse(uuid));
        else
            Singleton<FriendControl>.Instance.Send1608_DelFocus(ulong.Parse(uuid));
    };
    /// <summary>
    /// Acts only when chat opens. It cancels the speed state and closes the snake detail view if it
    /// is open. Speaking is allowed when either SettingCfg.playTime or the personal-center allTime
    /// exceeds newPlayerTime; for example, with newPlayerTime 600, playTime 300 and allTime 900,
    /// speaking is allowed.
    /// </summary>
    public Action<bool> ChatButtonClick = (bool isOpen) =>
    {
        if (isOpen)
        {
            Singleton<MainView>.Instance.CheckCancelSpeed();
			if(Singleton<SnakeDetailView>.Instance.isOpened)
				Singleton<SnakeDetailView>.Instance.CloseView();
			
            DORVOZA.CCHalf.Util.CSSingleton<DORVOZA.CCHalf.CSCallBackController>.Instance.SetCanSpeak(SettingCfg.playTime > World.cfg.newPlayerTime 
                || Singleton<PersonCenterModule>.Instance.myPcData.allTime > (ulong)World.cfg.newPlayerTime);
        }
    };
    public Action<string> LoginFail = (string msg)=>
    {
    };
    //发送喇叭成功
    public Action SendHornOk = ()=>
    {
    };
    /// <summary>
    /// Static queue of colour-formatted horn lines, filled in ChatMsgListen and read by LoginView
    /// through UpdateChatHorn. Nothing in this class removes entries.
    /// </summary>
    public static Queue<string> chatHorn = new Queue<string>();
    //个人卡片消息 现在变成选美拉票
    public Action<string,string,bool,bool> ChatMsgListen = (string name,string msg,bool isHorn,bool isCard)=>
    {
        if (isHorn)
        {
            chatHorn.Enqueue(string.Format("[00f5bc]{0}：[-]{1}", name,msg));
            Singleton<LoginView>.Instance.UpdateChatHorn();
        }
        else if (isCard)
        {
            Singleton<LoginView>.Instance.UpdateChat(name,"发起选美拉票，立即查看");
        }
        else        
            Singleton<LoginView>.Instance.UpdateChat(name, msg);
    };
    /// <summary>
    /// Stores the SDK's result callback in the static setHornSendCB, then asks ChestControl to use
    /// a horn. The answer returns through SetCheckHornUse. Only one callback slot exists, so a
    /// later check replaces an earlier one.
    /// </summary>
    public Action<Action<bool, string>> CheckHornSend = (Action<bool,string> setCheckAction) =>
    {
        setHornSendCB = setCheckAction;
        Singleton<ChestControl>.Instance.UseChatHorn();
    };
    /// <summary>
    /// Uses TryParse, so an id that is not numeric shows a notice with the raw id instead of
    /// throwing.
    /// </summary>
    public Action<string> ClickPersonCard = (string uuid) =>
    {
        ulong pid = 0;
        if (ulong.TryParse(uuid, out pid))
            Singleton<FlowerBuyView>.Instance.OpenGiftSelectView(pid);
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose("解析id失败,id: " + uuid, 2f);
        }
    };
    /// <summary>
    /// Only logs the id.
    /// </summary>
    public Action<string> ClickCanvass = (string uuid) =>
    {
        OutLog.Important("====================" + uuid);
    };

    /// <summary>
    /// Static, so all instances share it. It keeps only the most recent CheckHornSend callback.
    /// </summary>
    public static Action<bool,string> setHornSendCB;
    public bool isOpenHomePage = false;
    public void InitFailed()
    {
        isInited = false;
    }
    /// <summary>
    /// Receives the voice code, length in seconds and recognised text. The text is passed through
    /// TFilter before it reaches the callback stored by EndRecord.
    /// </summary>
    public void RecordFinish(string vcode, int seconds,string msg)
    {
        if (!isTalking)
            return;
        isTalking = false;
        msg = TFilter.TextFilter(msg);
        
        if (endRecordCB != null)
        {
            endRecordCB(vcode, seconds, msg);
        }
    }
    /// <summary>
    /// Reports the failure to the callback stored by BeginRecord, once per recording.
    /// </summary>
    public void RecordFailed(string text)
    {
        if (!isTalking)
            return;
        
        isTalking = false;
        if (recordFail != null)
        {
            recordFail(text);
        }
    }
    /// <summary>
    /// Play calls this directly when the .amr file already exists under persistentDataPath/audio.
    /// </summary>
    public void RecordDownloadFinish(string vcode)
    {
        if (playVcodeList.Contains(vcode))
        {
            playVcodeList.Remove(vcode);
            // Silences SoundManager before PhoneUtil plays the voice file.
            SoundManager.IsSilent = true;
            string savePath = Application.persistentDataPath + "/audio/" + vcode + ".amr";
            PhoneUtil.PlayTalk(savePath, vcode);
        }
    }
    /// <summary>
    /// Only clears isPlaying. No callback is invoked on success.
    /// </summary>
    public void PlayFinish(string text)
    {
        if (!isPlaying)
            return;
        isPlaying = false;
    }
    public void PlayFailed(string text)
    {
        if (!isPlaying)
            return;
        isPlaying = false;
        OutLog.Info(this, "PlayFailed:" + text);
        if (playFail != null)
        {
            playFail(text);
        }
    }
    /// <summary>
    /// Handed to the SDK in HalfScreenActionInit as its text filter.
    /// </summary>
    public string TextFilter(string text)
    {
        string t = TFilter.TextFilter(text);
        return t;
    }
    /// <summary>
    /// Like the other SDK wrappers below, this does nothing until InitChat has started SDK setup
    /// and ChatLoginOk has marked the login.
    /// </summary>
    public void SetChatVisible(bool flag)
    {
        if (!isInitedSdkChat)
            return;
        if (!isLoginChat)
            return;
        DORVOZA.CCHalf.Util.CSSingleton<DORVOZA.CCHalf.CSCallBackController>.Instance.SetVisiable(flag);
    }
    /// <summary>
    /// Sends the player id as decimal text.
    /// </summary>
    public void FollowUser(ulong pid, bool isFollow)
    {
        if (!isInitedSdkChat)
            return;
        if (!isLoginChat)
            return;
        DORVOZA.CCHalf.Util.CSSingleton<DORVOZA.CCHalf.CSCallBackController>.Instance.FollowUser(pid.ToString(), isFollow);
    }
    /// <summary>
    /// Toggles both the channel and the view's visibility. InitChat calls it with false when setup
    /// finishes during battle.
    /// </summary>
    public void OpenOrCloseMsg(bool flag)
    {
        if (!isInitedSdkChat)
            return;
        if (!isLoginChat)
            return;
        DORVOZA.CCHalf.Util.CSSingleton<DORVOZA.CCHalf.CSCallBackController>.Instance.OpenOrCloseChannel(flag);
        DORVOZA.CCHalf.Util.CSSingleton<DORVOZA.CCHalf.CSCallBackController>.Instance.SetVisiable(flag);
    }
    /// <summary>
    /// Tells ChatKit whether the main view is showing and opens or closes the channel to match.
    /// </summary>
    public void IsInMainView(bool flag)
    {
        if (!isInitedSdkChat)
            return;
        if (!isLoginChat)
            return;
        ChatKit.IsInMainView(flag);
        DORVOZA.CCHalf.Util.CSSingleton<DORVOZA.CCHalf.CSCallBackController>.Instance.OpenOrCloseChannel(flag);
    }
    /// <summary>
    /// Needs only the init flag, since login is what sets the second flag. In the Windows editor it
    /// first fetches a chat token over HTTP. Every other platform calls ChatKit.Login directly.
    /// Both paths finish in ChatLoginOk.
    /// </summary>
    public void LoginChat()
    {
        if (!isInitedSdkChat)
            return;
        //测试用，正常帐号登录
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Builds the ext JSON from fixed test fields, with the token taken as the MD5 of the
            // id and name joined together.
            LitJson.JsonData data = new LitJson.JsonData();
            data["uid"] = "xxx";
            data["name"] = "yyy";
            data["token"] = DORVOZA.Common.CreateMD5.StrToMD5("xxxyyy");
            data["fnpid"] = "0";
            data["fngid"] = "GAME_ID_PLACEHOLDER";
            string extStr = data.ToJson();
            string url = "http://sdk-login.example/sdk/api/login.php";
            url += "?";
            url += "name=" + "yyy";
            url += "&uid=" + "xxx";
            url += "&ext=" + extStr;
            Debug.Log(url);
            // Stores ext.token from the response in LoginModel.chatToken and sets suid to this
            // player's id before calling ChatKit.Login.
            Action<WWW> LoginAction = (WWW www) =>
            {
                LitJson.JsonData t = LitJson.JsonMapper.ToObject(www.text);
                Singleton<LoginModel>.Instance.chatToken = t["ext"]["token"].ToString();
                Singleton<LoginModel>.Instance.suid = World.pid.ToString();
                DORVOZA.SDK.ChatKit.Login(new ChatUserData(), new ChatNetworkData(), new Action(ChatLoginOk));
            };
            DORVOZA.Common.EasyWWW.Load(url, LoginAction, null);
        }
        else
        {
            DORVOZA.SDK.ChatKit.Login(new ChatUserData(), new ChatNetworkData(), new Action(ChatLoginOk));
        }

    }
    /// <summary>
    /// Requires both flags. isLoginChat is not changed here.
    /// </summary>
    public void LogoutChat()
    {
        if (!isInitedSdkChat)
            return;
        if (!isLoginChat)
            return;

        DORVOZA.SDK.ChatKit.Logout();
    }
    /// <summary>
    /// Set as soon as SDK setup starts in InitChat, before the asset loads finish, so repeated
    /// InitChat calls skip setup. The wrappers also need isLoginChat, which stays false until
    /// ChatLoginOk.
    /// </summary>
    private bool isInitedSdkChat = false;//sdk是否初始化
    private bool isLoginChat = false;//sdk是否登录了
    //登陆成功
    private void ChatLoginOk()
    {
        // Must be set first, because ChangeFamily and UpdateHornCount below check it and would
        // otherwise return without doing anything.
        isLoginChat = true;
        Singleton<LoginView>.Instance.ShowChatView();
        DORVOZA.SDK.ChatKit.JoinWorldChanel();

        // Pushes the current family and horn count to the SDK right after login.
        ChangeFamily(Singleton<FamilyModel>.Instance.myFamilyInfo.fid, Singleton<FamilyModel>.Instance.myFamilyInfo.fname);
        UpdateHornCount((int)World.myInfo.horn);
    }
    public void UpdateHornCount(int count)
    {
        if (!isInitedSdkChat)
            return;
        if (!isLoginChat)
            return;
        DORVOZA.SDK.ChatKit.HalfScreenSetHornCount(count);
    }
    /// <summary>
    /// Returns true whenever at least one horn is held. Otherwise it opens a purchase view and
    /// returns false. Example: with 0 horns, a cost of 10 and 15 gold leaves, the buy-horn view
    /// opens; with 5 gold leaves, the recharge confirm opens instead.
    /// </summary>
    public bool IsCanSendHorn()
    {
        if (World.myInfo.horn != 0)
            return true;
        else
        {
            int price = Com.Data.TGlobalParam.GetInt("chat_horn_cost");
            if (World.myInfo.goldLeaves >= price)
                Singleton<FlowerBuyView>.Instance.OpenBuyHornView();
            else
                Singleton<MallModel>.Instance.OpenRechargeConfirmView();
            return false;
        }
    }

    /// <summary>
    /// Completes the check started by CheckHornSend. If no check has been registered, nothing
    /// happens.
    /// </summary>
    public void SetCheckHornUse(bool ret, string msg = null)
    {
        if (setHornSendCB != null)
            setHornSendCB(ret, msg);
    }
    /// <summary>
    /// For this player's own pid, only the flower count is sent. For anyone else, the pid is sent
    /// as well.
    /// </summary>
    public void HalfScreenSendCard(ulong pid,uint flower)
    {
        if (!isInitedSdkChat)
            return;
        if (!isLoginChat)
            return;
        if(World.pid == pid)
            DORVOZA.SDK.ChatKit.HalfScreenSendCard(flower.ToString());
        else
            DORVOZA.SDK.ChatKit.HalfScreenSendCard(pid.ToString(), flower.ToString());
    }
    public void HalfScreenSendCanvass(string msg)
    {
        if (!isInitedSdkChat)
            return;
        if (!isLoginChat)
            return;
        DORVOZA.SDK.ChatKit.HalfScreenSendCanvass(msg);
    }
    //setinfo
    public void UpdatePersonInfo(string name, uint sex, string headUrl)
    {
        if (!isInitedSdkChat)
            return;
        if (!isLoginChat)
            return;
        DORVOZA.SDK.ChatKit.ChangePersonInfo(headUrl, name, sex == 0 ? 2 : 1);
    }
    //longitude : string,
    //latitude : string,
    //province : string,
    //city : string
    public void ChangeAddress(string longitude, string latitude, string province, string city)
    {
        if (!isInitedSdkChat)
            return;
        if (!isLoginChat)
            return;
        ChatKit.ChangeAddress(longitude, latitude, province, city);
    }
    /// <summary>
    /// Forwarded to ChatKit.ChangeGang. ChatLoginOk calls it with the current family.
    /// </summary>
    public void ChangeFamily(ulong fid, string fname)
    {
        if (!isInitedSdkChat)
            return;
        if (!isLoginChat)
            return;
        ChatKit.ChangeGang(fid, fname);
    }
    /// <summary>
    /// Shows or hides the half-screen view, with true passed to both SDK calls.
    /// </summary>
    public void ShowOrHideView(bool isShow)
    {
        if (!isInitedSdkChat)
            return;
        if (!isLoginChat)
            return;

        if (isShow)
            ChatKit.HalfScreenShowView(true);
        else
            ChatKit.HalfScreenHideView(true);
    }
    /// <summary>
    /// Maps the server type to the SDK code. SS1 and SCCD1 give 1, N and C give 3, and any other
    /// type gives 2; for example, SCCD1 passes 1 to ChatKit.Init.
    /// </summary>
    public int GetServerType()
    {
        int ret = 2;
        if (AppStart.ServerType == ServerType.SS1 || AppStart.ServerType == ServerType.SCCD1)
            ret = 1;
        else if (AppStart.ServerType == ServerType.N || AppStart.ServerType == ServerType.C)
            ret = 3;
        else
            ret = 2;
         return ret;
    }
    public void InitChat()
    {
        OutLog.Important("InitChat start");
        //不打开聊天系统，或者iOS敏感版，微端版本不加载聊天资源
        if (!World.cfg.openChat || (World.isIosPhone && World.cfg.iosVerify) || World.IsDJVersion())
            return;
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            // In the editor with PC chat off, only the local face atlas is loaded for LoginView
            // and ChatModel, and the SDK is never initialised.
            if (World.tswitch.isOpenPcChat == 0)
            {
                string path = "AssetBundle/Common/FaceAtlas";
                GameObject faceObj = ResManager.Instance.Load(path) as GameObject;
                Singleton<LoginView>.Instance.SetFaceAltas(faceObj);
                Singleton<ChatModel>.Instance.SetFaceAtlas(faceObj);
                return;
            }
        }

        if (!isInitedSdkChat)
        {
            // Set before the SDK calls and asset loads, so a second InitChat call cannot start
            // setup twice.
            isInitedSdkChat = true;
            ChatKit.Init(GetServerType());
            ChatKit.ChatHalfScreenInit();

            //使用图片表情
            if (AppStart.UseAssetbundle)
            {
                string path = "faceatlas.assetbundle";
                AssetManager.Instance.LoadAsset<GameObject>(path, (GameObject obj) =>
                {
                    ChatKit.HalfScreenExpressionInit(obj);
                    Singleton<LoginView>.Instance.SetFaceAltas(obj);
                    Singleton<ChatModel>.Instance.SetFaceAtlas(obj);
                    path = "chatsystem.assetbundle";
                    AssetManager.Instance.LoadAsset<GameObject>(path, (GameObject obj2) =>
                    {
                        // Bundle builds put the chat prefab on the TopUI layer. The resource path
                        // below uses UI2.
                        UIUtils.SetLayer(obj2, ViewLayer.TopUI);
                        ChatKit.HalfScreenGameObjectInit(obj2);
                        ChatKit.HalfScreenSetAudioManager(Singleton<ChatManager>.Instance);
                        ChatKit.HalfScreenCanSpeakInit(Singleton<ChatManager>.Instance.isInited);
                        ChatKit.HalfScreenActionInit(Singleton<ChatManager>.Instance.ChatButtonClick, Singleton<ChatManager>.Instance.TextFilter, Singleton<ChatManager>.Instance.OpenHomePage, Singleton<ChatManager>.Instance.OpenChatView, Singleton<ChatManager>.Instance.Focus);
                        ChatKit.HalfScreenSetHornCallBack(SendHornOk, IsCanSendHorn);
                        ChatKit.HalfScreenListenMsg(ChatMsgListen);
                        ChatKit.HalfScreenSetCardAction(ClickPersonCard);
                        ChatKit.HalfScreenSetCanvassAct(ClickCanvass);
                        // Login comes after all delegates are registered, so the SDK can call back
                        // into this object once logged in.
                        LoginChat();
                        if (World.isInBattle)
                        {
                            OpenOrCloseMsg(false);
                        }
                        OutLog.Important("InitChat END");
                    }, "chatsystem", true, true);
                }, "faceatlas", true, true);
            }
            else
            {
                // The non-bundle path loads both assets synchronously from resources and then
                // wires the SDK in the same order as the bundle path.
                string path = "AssetBundle/Common/FaceAtlas";
                GameObject faceObj = ResManager.Instance.Load(path) as GameObject;
                ChatKit.HalfScreenExpressionInit(faceObj);
                Singleton<LoginView>.Instance.SetFaceAltas(faceObj);
                Singleton<ChatModel>.Instance.SetFaceAtlas(faceObj);

                path = "AssetBundle/UI/ChatSystem";//主界面快捷聊天预制体资源所在路径
                GameObject gameObj = ResManager.Instance.Load(path) as GameObject;
                UIUtils.SetLayer(gameObj, ViewLayer.UI2);
                ChatKit.HalfScreenGameObjectInit(gameObj);
                ChatKit.HalfScreenSetAudioManager(Singleton<ChatManager>.Instance);
                ChatKit.HalfScreenCanSpeakInit(Singleton<ChatManager>.Instance.isInited);
                ChatKit.HalfScreenActionInit(Singleton<ChatManager>.Instance.ChatButtonClick, Singleton<ChatManager>.Instance.TextFilter, Singleton<ChatManager>.Instance.OpenHomePage, Singleton<ChatManager>.Instance.OpenChatView, Singleton<ChatManager>.Instance.Focus);
                ChatKit.HalfScreenSetHornCallBack(SendHornOk, IsCanSendHorn);
                ChatKit.HalfScreenListenMsg(ChatMsgListen);
                ChatKit.HalfScreenSetCardAction(ClickPersonCard); 
                ChatKit.HalfScreenSetCanvassAct(ClickCanvass)
;
                LoginChat();
                if (World.isInBattle)
                {
                    OpenOrCloseMsg(false);
                }
                OutLog.Important("InitChat END");
            }
        }
    }
    //IAudioManager
    void IAudioManager.BeginRecord(Action<string> onFail)
    {
        // Keeps the SDK's failure callback for RecordFailed and sets isTalking so that
        // RecordFinish and RecordFailed will be accepted.
        recordFail = onFail;
        Singleton<ChatManager>.Instance.isTalking = true;
        PhoneUtil.StartTalk();
    }
    void IAudioManager.CancelRecord()
    {
        // Clearing isTalking makes any later RecordFinish or RecordFailed return without calling
        // back.
        Singleton<ChatManager>.Instance.isTalking = false;
        PhoneUtil.StopTalk();
    }
    void IAudioManager.EndRecord(Action<string,int,string> callback)
    {
        // Only stores the callback and stops recording. The result arrives later through
        // RecordFinish, which still needs isTalking.
        endRecordCB = callback;
        PhoneUtil.StopTalk();
    }
    void IAudioManager.Play(string vcode,Action<string> onFail)
    {
        playFail = onFail;
        // Queues the code and plays it at once if the file is cached. Otherwise it downloads to
        // the same path.
        Singleton<ChatManager>.Instance.isPlaying = true;
        Singleton<ChatManager>.Instance.playVcodeList.Add(vcode);
        string savePath = Application.persistentDataPath + "/audio/" + vcode + ".amr";
        if (System.IO.File.Exists(savePath))
        {
            Singleton<ChatManager>.Instance.RecordDownloadFinish(vcode);
        }
        else
        {
            SDKManager.downloadVoice(vcode, Singleton<LoginModel>.Instance.serverId, savePath);
        }
    }
    void IAudioManager.Stop(string vocde)
    {
        // Only clears isPlaying, so a later PlayFailed is ignored. Playback itself is not stopped
        // here.
        Singleton<ChatManager>.Instance.isPlaying = false;
    }
}
