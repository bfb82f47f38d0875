 /*
  * Sends chat messages over the channel protocol and tracks each one by message id until the
  * server confirms it or five seconds pass. SendMessage and SendHornMessage send a
  * ChannelChat2SandC, register callbacks and a timeout coroutine under the id, and start the
  * coroutine. SetSendMessageState, the IsChannelChatSuccess2C handler, and CheckMessageSendState
  * each settle a pending id: they update its state in CSMessageController, fire MessageSendSuccess
  * or MessageSendFail and remove its entries. The host injects homepage, chat view and follow
  * callbacks through the static Init, and user actions forward to them.
  */
 using DORVOZA.CCHalf.Model;
using DORVOZA.CCHalf.Util;
using DORVOZA.Common;
using DORVOZA.Common.HttpRequest;
using DORVOZA.Common.Network;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DORVOZA.CCHalf.Controller
{
    public class CSChatController : CSSingleton<CSChatController>
    {
        /// <summary>
        /// Injected host callbacks. They stay null until the static Init runs, so each caller
        /// checks for null first.
        /// </summary>
        private System.Action<string> openHomePage;
        private System.Action<string> openChatView;
        private System.Action<string,bool> followUser;
        /// <summary>
        /// Invoked after a horn message is confirmed and its plain copy has been sent.
        /// </summary>
        public System.Action onHornSuccessful;
        public System.Func<bool> checkHornCount;
        public System.Action<System.Action<bool,string>> asyncCheckHronCount;

        public System.Action<string> onClickCard;

        public System.Action<string> onClickCanvass;

        #region 第一步：注入方法
        /// <summary>
        /// Stores the host callbacks on the singleton instance. Calling it again replaces them.
        /// </summary>
        public static void Init(System.Action<string> openHomePage, System.Action<string> openChatView, System.Action<string, bool> followUser)
        {
            CSSingleton<CSChatController>.Instance.openHomePage = openHomePage;
            CSSingleton<CSChatController>.Instance.openChatView = openChatView;
            CSSingleton<CSChatController>.Instance.followUser = followUser;
        }
        #endregion
        /// <summary>
        /// The three dictionaries are keyed by message id and written and removed together. An id
        /// present in messageSuccessDic counts as pending.
        /// </summary>
        public Dictionary<string, System.Action<string>> messageSuccessDic = new Dictionary<string, System.Action<string>>();
        public Dictionary<string, IEnumerator> messageFailIEnumeratorDic = new Dictionary<string, IEnumerator>();
        public Dictionary<string, System.Action<string, string>> messageFailDic = new Dictionary<string, System.Action<string, string>>();
        public override void Init()
        {
            ProtocolMgr.Instance.AddListener<IsChannelChatSuccess2C>(SetSendMessageState);
        }

        #region 发送消息
        /// <summary>
        /// Replies for ids that are not pending, because they already timed out or were settled,
        /// are ignored.
        /// </summary>
        private void SetSendMessageState(IsChannelChatSuccess2C data) {
            if (messageSuccessDic.ContainsKey(data.MsgId))
            {
                if (data.Ret == 0)
                {
                    CSSingleton<CSMessageController>.Instance.SetWaitMessageState(data.MsgId, CSMessageState.Success);
                    ThreadManager.StopCoroutine(messageFailIEnumeratorDic[data.MsgId]);
                    System.Action<string> action = messageSuccessDic[data.MsgId];
                    if (action != null)
                        action(data.MsgId);
                    CSEventDispatcher.TriggerEvent("MessageSendSuccess", data.MsgId);
                }
                else
                {
                    CSSingleton<CSMessageController>.Instance.SetWaitMessageState(data.MsgId, CSMessageState.Fail);
                    ThreadManager.StopCoroutine(messageFailIEnumeratorDic[data.MsgId]);
                    string error = "发送消息失败";
                    // Ret 0 is success, -1 means the sender is not in the channel, and -2 includes
                    // the ban time in seconds; any other code gives the generic failure text.
                    if (data.Ret == -1)
                        error = "您不在频道中";
                    else if (data.Ret == -2)
                        error = "您已被禁言" + data.BanTime + "秒";
                    System.Action<string, string> action = messageFailDic[data.MsgId];
                    if (action != null)
                        action(data.MsgId, error);
                    CSEventDispatcher.TriggerEvent("MessageSendFail", data.MsgId, error);
                }
                // Cleanup runs for both outcomes, so CheckMessageSendState later finds no entry
                // and does not report again.
                RemoveMessageAction(data.MsgId);
            }
        }
        /// <summary>
        /// Sends the text as a horn message on the world channel without adding it to
        /// CSMessageController first. Only after confirmation is it added as a horn message, and a
        /// new ordinary message with the same text is sent through SendMessage, which is tracked
        /// separately.
        /// </summary>
        public void SendHornMessage(string text, System.Action<string, string> onFail = null)
        {
            CSMessage msg = new CSMessage(text);
            msg.isHorn = true;
            msg.Channel = CSSingleton<CSChatManager>.Instance.WorldChannel;
            msg.WriteToMsgData();
            LitJson.JsonData msgData = new LitJson.JsonData();
            MsgData.Write(msgData);

            ChannelChat2SandC proto = ChannelChat2SandC.Create(msg.Channel.ChannelId, msg.Channel.ChannelName, (int)msg.Channel.ChannelType,
                msg.FromUser._User.UserBase.Uuid, msg.FromUser._User.UserBase.Name, (int)msg.MessageType, msgData.ToJson(), msg.MsgId);
            ProtocolDefine.Send(proto);
            ProtocolTools.Dispose(proto);
            // If the id is already pending, the message is still sent, but no callbacks are
            // replaced and no second timer starts.
            if (!messageSuccessDic.ContainsKey(msg.MsgId))
            {
                IEnumerator e = CheckMessageSendState(msg);
                string msgId = msg.MsgId;
                System.Action<string> onDone = (string _msgId) =>{
                    CSSingleton<CSMessageController>.Instance.AddHornMsg(msg);
                    CSSingleton<CSChatController>.Instance.SendMessage(new CSMessage(msg.Text));
                    if (onHornSuccessful != null)
                        onHornSuccessful();
                };
                AddMessageAction(msgId, onDone, onFail, e);
                ThreadManager.StartCoroutine(e);
            }
        }
        /// <summary>
        /// Adds the message to CSMessageController before sending, so its waiting state can be
        /// updated when the reply or timeout arrives.
        /// </summary>
        public void SendMessage(CSMessage msg, System.Action<string> onDone = null, System.Action<string, string> onFail = null)
        {
            CSSingleton<CSMessageController>.Instance.AddMessage(msg);
            msg.WriteToMsgData();
            LitJson.JsonData msgData = new LitJson.JsonData();
            MsgData.Write(msgData);

            ChannelChat2SandC proto = ChannelChat2SandC.Create(msg.Channel.ChannelId, msg.Channel.ChannelName, (int)msg.Channel.ChannelType,
                msg.FromUser._User.UserBase.Uuid, msg.FromUser._User.UserBase.Name, (int)msg.MessageType, msgData.ToJson(), msg.MsgId);
            ProtocolDefine.Send(proto);
            ProtocolTools.Dispose(proto);
            if (!messageSuccessDic.ContainsKey(msg.MsgId))
            {
                IEnumerator e = CheckMessageSendState(msg);
                AddMessageAction(msg.MsgId, onDone, onFail, e);
                ThreadManager.StartCoroutine(e);
            }
        }
        /// <summary>
        /// Runs five seconds after sending. Failure is reported only if the id is still pending,
        /// because a server reply removes it first.
        /// </summary>
        private IEnumerator CheckMessageSendState(CSMessage msg)
        {
            yield return new WaitForSeconds(5f);
            if (messageFailIEnumeratorDic.ContainsKey(msg.MsgId))
            {
                CSSingleton<CSMessageController>.Instance.SetWaitMessageState(msg.MsgId, CSMessageState.Fail);
                System.Action<string, string> action = messageFailDic[msg.MsgId];
                string error = "发送消息失败";
                if (action != null)
                    action(msg.MsgId, error);
                RemoveMessageAction(msg.MsgId);
                CSEventDispatcher.TriggerEvent("MessageSendFail", msg.MsgId, error);
            }
        }
        private void AddMessageAction(string msgid, System.Action<string> onDone, System.Action<string, string> onFail, IEnumerator failIEnumerator)
        {
            messageSuccessDic[msgid] = onDone;
            messageFailIEnumeratorDic[msgid] = failIEnumerator;
            messageFailDic[msgid] = onFail;
        }
        /// <summary>
        /// Membership in messageSuccessDic decides removal, which keeps the three dictionaries in
        /// step.
        /// </summary>
        private void RemoveMessageAction(string msgid)
        {
            if (messageSuccessDic.ContainsKey(msgid))
            {
                messageSuccessDic.Remove(msgid);
                messageFailIEnumeratorDic.Remove(msgid);
                messageFailDic.Remove(msgid);
            }
        }
        #endregion

        #region 个人频道

        #region 角色点击事件
        /// <summary>
        /// Does nothing if no chat view callback was injected.
        /// </summary>
        public void LaunchSingleChat(CSUser target)
        {
            if (openChatView != null)
                openChatView(target._User.UserBase.Uuid);
        }
        public void SeeUserHomepage(CSUser target)
        {
            if (openHomePage != null)
                openHomePage(target._User.UserBase.Uuid);
        }
        /// <summary>
        /// On success the caller's onDone runs first, then the host is told the user is now
        /// followed. onFail goes straight to UserApi.
        /// </summary>
        public void FollowUser(CSUser target, System.Action onDone, System.Action<string> onFail) {
            UserApi.UserOperate(target._User.UserBase.Uuid, UserApi.UserAct.follow, () =>
            {
                if (onDone != null)
                    onDone();
                if (followUser != null)
                    followUser(target._User.UserBase.Uuid,true);
            }, onFail);
        }
        /// <summary>
        /// Mirrors FollowUser, but reports false to the host.
        /// </summary>
        public void UnfollowUser(CSUser target, System.Action onDone, System.Action<string> onFail) {
            UserApi.UserOperate(target._User.UserBase.Uuid, UserApi.UserAct.unfollow, () =>
            {

                if (onDone != null)
                    onDone();
                if (followUser != null)
                    followUser(target._User.UserBase.Uuid, false);
            }, onFail);
        }
        #endregion
        #endregion
    }
}
