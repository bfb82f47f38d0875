/*
 * Gives the host game one static entry point to the chat module. Init(serverType) runs first to
 * pick the base URL and set up the common layer, then Login hands the user and network objects to
 * LoginManager. The half-screen methods create and initialise the chat singletons, attach the
 * prefab, face atlas, audio manager and host callbacks, and send card or canvass messages through
 * CSChatController. The remaining methods forward channel, profile and visibility changes to the
 * same singletons or to UserApi.
 */
using DORVOZA.CCHalf.Model;
using DORVOZA.CCHalf.Controller;
using DORVOZA.Common.HttpRequest;
using DORVOZA.Common.Login;
using DORVOZA.Common.Network;
using DORVOZA.Common;
using DORVOZA.CCHalf.UI;
using DORVOZA.CCHalf.Util;
using System;
using UnityEngine;

namespace DORVOZA.SDK
{
    public static class ChatKit
    {
        /// <summary>
        /// Neither flag is ever reset, so the guarded setup is not repeated once it has completed.
        /// </summary>
        private static bool isHalfScreenInit = false;
        private static bool commonIsInit = false;

        #region 半屏聊天组件
        /// <summary>
        /// 半屏初始化
        /// </summary>
        public static void ChatHalfScreenInit()
        {
            // The flag is set only after all six Init calls return. If one throws, a later call
            // runs every Init again, including those that already finished.
            if (isHalfScreenInit) return;
            // 初始化
            DORVOZA.CCHalf.Util.CSSingleton<CSChannelController>.Instance.Init();
            CSSingleton<CSMessageController>.Instance.Init();
            DORVOZA.CCHalf.Util.CSSingleton<CSChatManager>.Instance.Init();
            DORVOZA.CCHalf.Util.CSSingleton<CSChatController>.Instance.Init();
            DORVOZA.CCHalf.Util.CSSingleton<CSUserController>.Instance.Init();
            DORVOZA.CCHalf.Util.CSSingleton<CSTextFilter>.Instance.Init();
            isHalfScreenInit = true;
        }

        /// <summary>
        /// 表情
        /// </summary>
        /// <param name="faceAtlas"></param>
        public static void HalfScreenExpressionInit(GameObject faceAtlas)
        {
            CSFaceModel.Init(faceAtlas);
        }

        /// <summary>
        /// GameObject初始化
        /// </summary>
        /// <param name="prefab"></param>
        public static void HalfScreenGameObjectInit(GameObject prefab)
        {
            CSChatSystemMgr.Init(prefab);
        }

        /// <summary>
        /// 展示
        /// </summary>
        /// <param name="isAnimation"></param>
        public static void HalfScreenShowView(bool isAnimation = true)
        {
            CSChatSystemMgr.Instance.SetActive(true, isAnimation);
        }

        /// <summary>
        /// 隐藏
        /// </summary>
        /// <param name="isAnimation"></param>
        public static void HalfScreenHideView(bool isAnimation = true)
        {
            CSChatSystemMgr.Instance.SetActive(false, isAnimation);
        }

        /// <summary>
        /// 音频管理器
        /// </summary>
        /// <param name="audioMgr"></param>
        public static void HalfScreenSetAudioManager(IAudioManager audioMgr)
        {
            // Until this is set, CSAudioController makes no audio calls, since its record and play
            // paths check for a null manager.
            CSSingleton<CSAudioController>.Instance.audioManager = audioMgr;
        }

        /// <summary>
        /// can speak。包括本地缓存设置
        /// </summary>
        /// <param name="canSpeak"></param>
        public static void HalfScreenCanSpeakInit(bool canSpeak)
        {
            CSChatSystemMgr.Instance.SetBool(canSpeak);
        }

        /// <summary>
        /// 外部监听操作
        /// </summary>
        /// <param name="onChatSystemButtonClick"></param>
        /// <param name="textFilter"></param>
        /// <param name="openHomePage"></param>
        /// <param name="openChatView"></param>
        public static void HalfScreenActionInit(Action<bool> onChatSystemButtonClick, Func<string, string> textFilter
            , Action<string> openHomePage, Action<string> openChatView, Action<string, bool> followUser)
        {
            CSChatSystemMgr.Instance.SetAction(onChatSystemButtonClick, textFilter);
            // This is the static CSChatController.Init taking the host callbacks, separate from
            // the instance Init run in ChatHalfScreenInit.
            CSChatController.Init(openHomePage, openChatView, followUser);
        }

        /// <summary>
        /// 喇叭数
        /// </summary>
        /// <param name="count"></param>
        public static void HalfScreenSetHornCount(int count)
        {
            Userself.Instance.HornCount = count;
        }

        public static int HalfScreenAddHornCount(int count)
        {
            // Returns the total after adding. A negative count lowers it, so 5 plus -2 gives 3.
            Userself.Instance.HornCount += count;
            return Userself.Instance.HornCount;
        }

        public static void HalfScreenSetHornCallBack(Action onHornSuccessful, Func<bool> checkHornCount)
        {
            // Both callbacks are stored on the chat controller singleton, and a later call
            // overwrites the earlier pair.
            DORVOZA.CCHalf.Util.CSSingleton<CSChatController>.Instance.onHornSuccessful = onHornSuccessful;
            DORVOZA.CCHalf.Util.CSSingleton<CSChatController>.Instance.checkHornCount = checkHornCount;
        }

        public static void HalfScreenSetCardAction(Action<string> onClickCard)
        {
            DORVOZA.CCHalf.Util.CSSingleton<CSChatController>.Instance.onClickCard = onClickCard;
        }

        public static void HalfScreenSetCanvassAct(Action<string> onClickCanvass)
        {
            DORVOZA.CCHalf.Util.CSSingleton<CSChatController>.Instance.onClickCanvass = onClickCanvass;
        }
        public static void HalfScreenSendCard(string uid, string flower)
        {
            // The sender's own card is built from the cached profile with no lookup; any other uid
            // is looked up first.
            if (uid == Userself.Instance.UserBase.Uuid)
            {
                HalfScreenSendCard(flower);
            }
            else
            {
                CSSingleton<CSUserController>.Instance.GetUserAsync(uid
                    , (user) => {
                        CSCardMessage message = new CSCardMessage();
                        message.Channel = DORVOZA.CCHalf.Util.CSSingleton<CSChatManager>.Instance.WorldChannel;
                        message.cardId = uid;
                        // When the lookup yields null the card is still sent, with placeholder
                        // name and signature and the default head icon. Otherwise flower is used
                        // as the signature.
                        if (user != null)
                        {
                            message.cardName = user._User.UserBase.Name;
                            message.cardIcon = user._User.UserBase.Headimg;
                            message.cardSignature = flower;
                        }
                        else
                        {
                            message.cardName = "不知名用户";
                            message.cardIcon = CSUser.GetDefaultHead();
                            message.cardSignature = "不知名用户";
                        }
                        CSSingleton<CSChatController>.Instance.SendMessage(message);
                    });
            }
        }

        public static void HalfScreenSendCard(string flower)
        {
            CSCardMessage message = new CSCardMessage();
            // The card goes to whatever world channel the chat manager holds at the time of
            // sending.
            message.Channel = DORVOZA.CCHalf.Util.CSSingleton<CSChatManager>.Instance.WorldChannel;
            message.cardId = Userself.Instance.UserBase.Uuid;
            message.cardName = Userself.Instance.UserBase.Name;
            message.cardIcon = Userself.Instance.UserBase.Headimg;
            message.cardSignature = flower;
            CSSingleton<CSChatController>.Instance.SendMessage(message);
        }

        public static void HalfScreenSendCanvass(string text)
        {
            CSCanvassMessage message = new CSCanvassMessage(text);
            CSSingleton<CSChatController>.Instance.SendMessage(message);
        }
        public static void HalfScreenListenMsg(Action<string, string, bool, bool> callback)
        {
            // Each call adds another handler and none is removed, so two calls deliver every
            // message twice. The callback gets sender name, text, horn flag and whether the
            // message is a card.
            CSSingleton<CSMessageController>.Instance.onReceive += (msg) => callback(msg.FromUser._User.UserBase.Name, msg.Text, msg.isHorn, msg.MessageType == MessageType.CARD);
        }

        public static void HalfScreenSetHornCheck(Action<Action<bool, string>> asyncCheck)
        {
            DORVOZA.CCHalf.Util.CSSingleton<CSChatController>.Instance.asyncCheckHronCount = asyncCheck;
        }

        #endregion

        #region 聊天接口
        public static void ChangeGang(ulong gangId, string gangName)
        {
            ChangeGang(gangId.ToString(), gangName);
        }
        /// <summary>
        /// Same steps as CSCallBackController.ChangeGang. Nothing happens for the current id, a
        /// non-empty old gang channel is left, "0" is stored as a null id, and then the gang
        /// channel is joined.
        /// </summary>
        public static void ChangeGang(string gangId, string gangName) {
            if (gangId == DORVOZA.CCHalf.Util.CSSingleton<
                CSChatManager>.Instance.GangChannel.ChannelId) {
                return;
            }
            if (!string.IsNullOrEmpty(DORVOZA.CCHalf.Util.CSSingleton
                <CSChatManager>.Instance.GangChannel.ChannelId)) {
                DORVOZA.CCHalf.Util.CSSingleton<CSChannelController>.Instance.SignOutChannel(
                    DORVOZA.CCHalf.Util.CSSingleton<CSChatManager>.Instance.GangChannel);
            }
            string c = gangId == "0" ? null : gangId;
            DORVOZA.CCHalf.Util.CSSingleton<CSChatManager>.Instance.SetGangChannel(c, gangName);
            DORVOZA.CCHalf.Util.CSSingleton<CSChannelController>.Instance.JoinChannel(
                DORVOZA.CCHalf.Util.CSSingleton<CSChatManager>.Instance.GangChannel);
        }

        public static void JoinWorldChanel()
        {
            // The world channel is joined only when the chat manager reports it as null.
            if (DORVOZA.CCHalf.Util.CSSingleton<CSChatManager>.Instance.WorldChannel.IsNull())
            DORVOZA.CCHalf.Util.CSSingleton<CSChannelController>.Instance.JoinWorldChannel();
        }
        /// <summary>
        /// Unlike the CSCallBackController versions, these profile setters send the request every
        /// time, even for an unchanged value or a sex of 0.
        /// </summary>
        public static void ChangeSex(int sex) {
            System.Action onDone;
            System.Action<string> onFail;
            DebugLogHttpBack("修改性别", out onDone, out onFail);
            UserApi.ModifyUserInfo(null, null, sex, null, null, null, onDone, onFail);
        }

        public static void ChangeNickName(string nickName) {
            System.Action onDone;
            System.Action<string> onFail;
            DebugLogHttpBack("修改昵称", out onDone, out onFail);
            UserApi.ModifyUserInfo(null, nickName, 0, null, null, null, onDone, onFail);
        }

        public static void ChangeHead_img_url(string head_img_url) {
            System.Action onDone;
            System.Action<string> onFail;
            DebugLogHttpBack("修改头像", out onDone, out onFail);
            UserApi.ModifyUserInfo(head_img_url, null, 0, null, null, null, onDone, onFail);
        }
        /// <summary>
        /// 修改个人信息
        /// </summary>
        /// <param name="headUrl"></param>
        /// <param name="nickName"></param>
        /// <param name="gender"></param>
        public static void ChangePersonInfo(string headUrl, string nickName, int gender)
        {
            System.Action onDone;
            System.Action<string> onFail;
            DebugLogHttpBack("修改玩家信息", out onDone, out onFail);
            // Sends all three fields in one request instead of three separate ones.
            UserApi.ModifyUserInfo(headUrl, nickName, gender, null, null, null, onDone, onFail);
        }
        
        /// <summary>
        /// 这里有个业务，从角色登录之后，移动地址，并非实时移动，而是在登录、以及选择角色之后，地址发生变化，调用该函数，通知后端
        /// </summary>
        /// <param name="longitude"></param>
        /// <param name="latitude"></param>
        /// <param name="province"></param>
        /// <param name="city"></param>
        public static void ChangeAddress(string longitude, string latitude, string province, string city) {
            string addr;
            if (city == "北京" || city == "广州" || city == "上海" || city == "深圳")
            {
                addr = city;
            }
            else
            {
                addr = province;
            }
            User user = Userself.Instance;
            // Only a null address stops here. Unlike the CSCallBackController version, an
            // unchanged address still rewrites the coordinates, rejoins the nearby channel and
            // sends a request.
            if (addr == null) {
                return;
            }
            user.UserBase.Longitude = longitude;
            user.UserBase.Latitude = latitude;
            user.UserBase.Addr = addr;
            DORVOZA.CCHalf.Util.CSSingleton<CSChannelController>.Instance.JoinNearByChannel();
            System.Action OnDone;
            System.Action<string> OnFail;
            DebugLogHttpBack("修改角色address", out OnDone, out OnFail);
            UserApi.ModifyUserInfo(null, null, 0, user.UserBase.Addr, null, null, OnDone, OnFail);
        }
        
        public static void FollowUser(string uuid, bool isFollow) {
            UserApi.UserAct act;
            if (isFollow) {
                act = UserApi.UserAct.follow;
            } else {
                act = UserApi.UserAct.unfollow;
            }
            UserApi.UserOperate(uuid, act);
        }
        
        public static void OpenOrCloseChannel(bool isOpen) {
            DORVOZA.CCHalf.Util.CSSingleton<CSChatManager>.Instance.OpenOrCloseChannel(isOpen);
        }
        public static void IsInMainView(bool flag)
        {
            DORVOZA.CCHalf.Util.CSSingleton<CSChatManager>.Instance.IsInMainView(flag);
        }
        public static void SetCanSpeak(bool canSpeak) {
            CCHalf.UI.CSChatSystemMgr.Instance.SetBool(canSpeak);
        }

        public static void SetVisiable(bool isVisiable) {
            CCHalf.UI.CSChatSystemMgr.Instance.SetVisible(isVisiable);
        }

        /// <summary>
        /// Success is logged with Debug and failure with Info, while the CSCallBackController copy
        /// uses Debug for both.
        /// </summary>
        private static void DebugLogHttpBack(string done, out System.Action onDone, out System.Action<string> onFail) {
            onDone = delegate () {
                DORVOZA.Common.SystemLog.Debug(done + " 成功");
            };
            onFail = delegate (string error) {
                DORVOZA.Common.SystemLog.Info(done + " 失败 " + error);
            };
        }
        #endregion

        #region 初始化，登录接口
        /// <summary>
        /// 这里的Init只是common保留的一个函数，想提供这么一个接口。跟http/URL有关系
        /// common部分不要对游戏端提供接口，所以封装了这么一个函数
        /// 需要在使用聊天的时候，先调用Init，再调用Login.
        /// 登录前调用。
        /// </summary>
        /// <param name="serverType"></param>
        public static void Init(int serverType)
        {
            // The flag is set before any setup, so later calls return at once even if this one
            // throws partway.
            if (commonIsInit) return;
            commonIsInit = true;
            // Worked cases: serverType 2 gives Main.Init(true), the test base URL and enabled
            // logging. 3 gives Main.Init(true), the release base URL and enabled logging. Any
            // other value, such as 1, gives Main.Init(false) and the default base URL, and
            // SystemLog.Enable is not called.
            Common.Main.Init(serverType == 2 || serverType == 3);
            SystemLog.Init();
            SystemLog.Info("聊天公共模块初始化：版本0.6,  serverType" + serverType);
            if (serverType == 2)
            {
                URL.prefix = Configure.TestBaseURL;
                SystemLog.Enable();
            } 
            else if (serverType == 3)
            {
                URL.prefix = Configure.ReleaseBaseURL;
                SystemLog.Enable();
            } 
            else
            {
                URL.prefix = Configure.BaseURL;
            }
            // Head sprite manager and file directory setup come last, after URL.prefix has been
            // chosen.
            Singleton<HeadSpriteMgr>.Instance.Init();
            FileDirectory.Init();
        }

        // 登录接口
        public static void Login(IUserBase userBase, INetworkBase networkBase, System.Action OnLoginSuccess = null)
        {
            if (OnLoginSuccess != null)
            {
                // Removing before adding keeps the same delegate subscribed once when Login is
                // called again with it. A null callback leaves the subscriptions unchanged.
                LoginManager.Instance.LoginSuccess -= OnLoginSuccess;
                LoginManager.Instance.LoginSuccess += OnLoginSuccess;
            }
            // LoginManager.Init receives the user and network objects before the login is started.
            LoginManager.Init(userBase, networkBase);
            LoginManager.Instance.Login();
        }

        public static void Logout()
        {
            LoginManager.Instance.Logout();
        }


        // 日志设置
        public static void SetLogger(ILogger logger)    // 保留
        {
            // Assigns the static LogTool.Logger, and the next assignment replaces it.
            DORVOZA.Common.LogTool.Logger = logger;
        }

        // 头像重载
        public static void SetHeadImageMgr(ISpriteMgr spriteMgr)    // 保留
        {
            // Assigns HeadImgMgr.Instance directly, replacing any earlier sprite manager.
            HeadImgMgr.Instance = spriteMgr;
        }

        #endregion
    }
}
