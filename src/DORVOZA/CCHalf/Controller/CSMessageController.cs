using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using DORVOZA.Common;
using DORVOZA.CCHalf.Util;
using DORVOZA.CCHalf.Model;
using DORVOZA.Common.Network;


namespace DORVOZA.CCHalf.Controller
{

    /// <summary>
    /// Keeps at most MAXCNT messages per channel, both for history and for unread messages, with
    /// the oldest dropped first. It also runs the announcement queue.
    /// </summary>
    public class CSMessageController : CSSingleton<CSMessageController>
    {
        private static int MAXCNT = 100;

        private Dictionary<string, CSMessage> waitSendDic = new Dictionary<string, CSMessage>();//消息发送失败收到成功回复记录
        /// <summary>
        /// Keyed by CSChannel, so lookups depend on CSChannel's Equals and GetHashCode;
        /// SignOutChannel relies on this to match a channel built with an empty name.
        /// </summary>
        private Dictionary<CSChannel, LinkedList<CSMessage>> msgDir = new Dictionary<CSChannel, LinkedList<CSMessage>>();
        private Dictionary<CSChannel, LinkedList<CSMessage>> newMsgDir = new Dictionary<CSChannel, LinkedList<CSMessage>>();
        private HashSet<CSChannel> newMsgChannel = new HashSet<CSChannel>();

        private Queue<CSMessage> hornMsgList = new Queue<CSMessage>();//跑马灯队列
        /// <summary>
        /// 当前正在播的跑马灯
        /// </summary>
        private CSMessage curHornMsg = null;

        public CSMessage CurHornMsg
        {
            get{ return curHornMsg; }
        }

        public event Action<CSMessage> onReceive;

        public override void Init()
        {
            ProtocolMgr.Instance.AddListener<ChannelChat2SandC>(ReceiveMessage);
            ProtocolMgr.Instance.AddListener<SignOutChannel2C>(SignOutChannel);
            //开始跑马灯逻辑
            HornStart();
        }

        public bool HasNewMessage(CSChannel channel)
        {
            return newMsgChannel.Contains(channel);
        }

        /// <summary>
        /// Reading a channel clears its new-message flag and its unread list, then returns the full
        /// history list itself, not a copy.
        /// </summary>
        public LinkedList<CSMessage> PullMessage(CSChannel channel)
        {
            newMsgChannel.Remove(channel);
            GetUnreadMessage(channel).Clear();
            return GetMessage(channel);
        }

        public void Clear()
        {
            msgDir.Clear();
            newMsgDir.Clear();
        }

        public LinkedList<CSMessage> GetUnreadMessage(CSChannel channel)
        {
            if (!newMsgDir.ContainsKey(channel))
            {
                newMsgDir.Add(channel, new LinkedList<CSMessage>());
            }
            return newMsgDir[channel];
        }

        private LinkedList<CSMessage> GetMessage(CSChannel channel)
        {
            if (!msgDir.ContainsKey(channel))
            {
                msgDir.Add(channel, new LinkedList<CSMessage>());
            }
            return msgDir[channel];
        }

        public void AddMessage(CSMessage msg)
        {
            // A failed message is not stored; it is re-marked Wait and goes back into waitSendDic
            // for a later status update.
            if (msg.state != CSMessageState.Fail)
            {
                LinkedList<CSMessage> msgList;
                if (msg.Channel.Equals(CSChatManager.Instance.CurrentChannel))
                {
                    // Only messages for the channel being viewed go into the unread list; other
                    // channels are flagged through newMsgChannel instead.
                    msgList = GetUnreadMessage(msg.Channel);
                    if (msgList.Count >= MAXCNT)
                        msgList.RemoveFirst();
                    msgList.AddLast(msg);
                }
                if (msg.state == CSMessageState.Wait)
                {
                    // Dictionary.Add throws if the same MsgId is already waiting.
                    waitSendDic.Add(msg.MsgId, msg);
                }
                msgList = GetMessage(msg.Channel);
                if (msgList.Count >= MAXCNT)
                    msgList.RemoveFirst();
                msgList.AddLast(msg);

                if (onReceive != null)
                {
                    onReceive(msg);
                }
            }
            else
            {
                msg.state = CSMessageState.Wait;
                waitSendDic.Add(msg.MsgId, msg);
            }
        }

        public void AddMessage(List<CSMessage> msgs)
        {
            foreach (CSMessage msg in msgs)
            {
                AddMessage(msg);
            }
        }

        public void SetWaitMessageState(string msgId, CSMessageState state)
        {
            if (state == CSMessageState.Success || state == CSMessageState.Fail)
            {
                if (waitSendDic.ContainsKey(msgId))
                {
                    CSMessage msg = waitSendDic[msgId];
                    msg.state = state;
                    waitSendDic.Remove(msgId);
                }
            }
        }

        private void ReceiveMessage(ChannelChat2SandC data)
        {
            JsonData jsonData = JsonMapper.ToObject(data.MsgData);
            // MsgData is shared static state, so ReadFromMsgData must run before the next message
            // is parsed.
            MsgData.Read(jsonData);

            CSMessage msg;
            if(MsgData._MsgType == MessageType.TEXT)
            {
                msg = new CSMessage();
            }
            else if(MsgData._MsgType == MessageType.VOICE)
            {
                msg = new CSAudioMessage();
            }
            else if (MsgData._MsgType == MessageType.CARD)
            {
                msg = new CSCardMessage();
            }
            else if (MsgData._MsgType == MessageType.CANVASS)//邀请助威
            {
                msg = new CSCanvassMessage();
            }
            else
            {
                SystemLog.Info("没有此类消息 " + MsgData._MsgType);
                return;
            }
            msg.ReadFromMsgData();

            if (msg.FromUser == null)
            {
                CSSingleton<CSUserController>.Instance.GetUserHomePage(MsgData.FromId, delegate(CSUser user)
                    {
                        msg.FromUser = user;
                        ReceiveAndAddMessage(msg);
                    }, delegate(string error)
                    {
                        SystemLog.Info("获取用户个人信息失败 " + error);
                        // If the profile lookup fails, the sender's id and name from the payload
                        // are used, so the message is still shown.
                        msg.FromUser = new CSUser(MsgData.FromId, MsgData.FromName);
                        ReceiveAndAddMessage(msg);
                    });
            }
            else
            {
                ReceiveAndAddMessage(msg);
            }
        }

        /// <summary>
        /// 收到的跑马灯消息处理
        /// </summary>
        /// <param name="msg"></param>
        public void AddHornMsg(CSMessage msg)
        {
            hornMsgList.Enqueue(msg);
            if (onReceive != null)
            {
                onReceive(msg);
            }
        }



        private void ReceiveAndAddMessage(CSMessage msg)
        {
            if (msg.isHorn == true)//是跑马灯，放Q里
            {
                AddHornMsg(msg);
            }
            else
            {
                // Flag the channel before AddMessage so that HasNewMessage is already true when
                // onReceive listeners run.
                if (!msg.Channel.Equals(CSChatManager.Instance.CurrentChannel))
                {
                    newMsgChannel.Add(msg.Channel);
                }
                if (msg.Channel.ChannelType == ChannelType.Gang)
                    CSEventDispatcher.TriggerEvent("MainViewNewsRedPoint");
                AddMessage(msg);
            }
        }

        private void SignOutChannel(SignOutChannel2C data)
        {
            // Only this channel type counts as a world-channel sign-out; its cached history,
            // unread list and flag are dropped.
            if (data.ChannelType == 1115)
            {
                CSChannel channel = new CSChannel(ChannelType.World, data.ChannelId, "");

                if (newMsgChannel.Contains(channel))
                    newMsgChannel.Remove(channel);
                if (newMsgDir.ContainsKey(channel))
                    newMsgDir.Remove(channel);
                if (msgDir.ContainsKey(channel))
                    msgDir.Remove(channel);

            }
        }

        public void HornStart()
        {
            ThreadManager.StartCoroutine(HornProcess());
        }

        /// <summary>
        /// Each queued announcement becomes current for at least 3 s. Once the queue is empty, the
        /// last one is cleared when more than 10 s have passed since it started.
        /// </summary>
        System.Collections.IEnumerator HornProcess()
        {
            DateTime hornStartTime = DateTime.Now;
            while (true)
            {
                //如果消息队列还不为空
                if (hornMsgList.Count > 0)
                {
                    curHornMsg = hornMsgList.Dequeue();
                    hornStartTime = DateTime.Now;
                    yield return new WaitForSeconds(3.0f);
                }
                else//消息全部完成
                {
                    //如果跑马灯消息状态不为null
                    if (curHornMsg != null)
                    {
                        TimeSpan elapsed = DateTime.Now - hornStartTime;
                        if (elapsed.TotalSeconds > 10d)
                            curHornMsg = null;
                    }
                    yield return null;
                }
            }
        }
    }
}
