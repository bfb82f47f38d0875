 /*
  * Joins, leaves and manages chat channels on the server for the chat manager's gang, neighbour
  * and world channels. JoinChannel sends a create request, keeps the caller's success and failure
  * callbacks per channel, and starts a timeout coroutine. JoinChannelBack, registered in Init as
  * the JoinChannel2C handler, uses those callbacks and stops the coroutine; ChangeChannelTimeOut
  * reports failure if no reply arrives within five seconds. The three dictionaries keyed by
  * CSChannel hold this pending-join state between the calls. Neighbour and world channel ids come
  * from ChannelApi lookups before joining, and the remaining methods each send one protocol
  * message and dispose it straight after sending.
  */
 using DORVOZA.CCHalf.Model;
using DORVOZA.CCHalf.Util;
using DORVOZA.Common;
using DORVOZA.Common.HttpRequest;
using DORVOZA.Common.Login;
using DORVOZA.Common.Network;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
namespace DORVOZA.CCHalf.Controller
{
    public class CSChannelController : CSSingleton<CSChannelController>
    {
        /// <summary>
        /// Pending-join state: failure callbacks, success callbacks and the running timeout
        /// coroutine for each channel still waiting for a join reply. JoinChannel adds entries, and
        /// JoinChannelBack or the timeout removes them.
        /// </summary>
        private Dictionary<CSChannel, System.Action<string>> joinChannelFailDic = new Dictionary<CSChannel, System.Action<string>>();
        private Dictionary<CSChannel, System.Action<CSChannel>> joinChannelSuccessDic = new Dictionary<CSChannel, System.Action<CSChannel>>();
        private Dictionary<CSChannel, Coroutine> joinChannelFailCoroutineDic = new Dictionary<CSChannel, Coroutine>();
        private const string CAN_UPDATE_WORLD_CHANNEL = "CanUpdateWorldChannel";
        /// <summary>
        /// Seconds to wait for a join reply before reporting failure. Init also registers this
        /// value with the CanUpdateWorldChannel state.
        /// </summary>
        private const float CHANGE_CHANNEL_TIME_OUT = 5;
        /// <summary>
        /// Hooks JoinAllChannel to the login success event, so every successful login starts the
        /// gang and neighbour joins again.
        /// </summary>
        public override void Init()
        {
            CSStateManager.Instance.AddState(CAN_UPDATE_WORLD_CHANNEL, CHANGE_CHANNEL_TIME_OUT);
            ProtocolMgr.Instance.AddListener<JoinChannel2C>(JoinChannelBack);
            LoginManager.Instance.LoginSuccess += JoinAllChannel;
        }
        /// <summary>
        /// Joins the gang channel without callbacks, then starts the asynchronous neighbour lookup,
        /// which joins only after ChannelApi answers.
        /// </summary>
        public void JoinAllChannel() {
            CSChatManager chatManager = CSSingleton<CSChatManager>.Instance;
            CSSingleton<CSChannelController>.Instance.JoinChannel(chatManager.GangChannel, null, null);
            JoinNearByChannel();
        }
        public void JoinChannel(CSChannel c, System.Action<CSChannel> onDone = null, System.Action<string> onFail = null)
        {
            // A channel without an id sends nothing and registers nothing. After a failed
            // neighbour lookup the channel is stored with a null id, so later joins of it stop
            // here.
            if (string.IsNullOrEmpty(c.ChannelId))
                return;
            // A second call while a join is pending sends no new request and keeps the callbacks
            // from the first call. It only restarts the five-second timeout and records the new
            // caller's stack trace.
            if (joinChannelFailCoroutineDic.ContainsKey(c))
            {
                string stackInfo = new StackTrace().ToString();
                SystemLog.Info("重复请求加入频道，调用栈：" + stackInfo);
                ThreadManager.StopCoroutine(joinChannelFailCoroutineDic[c]);
                joinChannelFailCoroutineDic[c] = ThreadManager.StartCoroutine(ChangeChannelTimeOut(c, stackInfo));
            }
            else
            {
                // Joining goes through a create request with no save, a join limit of
                // uint.MaxValue and an empty head image URL.
                CreateChannel(c.ChannelId, c.ChannelName, SaveType.DontSave, uint.MaxValue, c.ChannelType, "");
                joinChannelFailDic[c] = onFail;
                joinChannelSuccessDic[c] = onDone;
                // The stack trace is captured now so the timeout log can show which caller started
                // this join.
                joinChannelFailCoroutineDic[c] = ThreadManager.StartCoroutine(ChangeChannelTimeOut(c, new StackTrace().ToString()));
            }
        }
        /// <summary>
        /// After the wait, failure is reported only if the failure entry still exists. A join reply
        /// removes that entry, so an answered join stays silent.
        /// </summary>
        private IEnumerator ChangeChannelTimeOut(CSChannel c, string stackInfo) {
            yield return new WaitForSeconds(CHANGE_CHANNEL_TIME_OUT);
            System.Action<string> onFail;
            if (joinChannelFailDic.TryGetValue(c, out onFail))
            {
                if (onFail != null)
                    onFail("进入频道超时");
                // Removing both entries means a reply arriving after the timeout finds no failure
                // callback and no coroutine to stop.
                joinChannelFailDic.Remove(c);
                joinChannelFailCoroutineDic.Remove(c);
                SystemLog.Info("进入频道超时,此次请求的调用栈信息：" + stackInfo);
            }
        }
        public void CreateChannel(string channelid, string channelName, SaveType savetype, uint joinlimit, ChannelType channeltype, string head_img_url)
        {
            CreateChannel2S proto = CreateChannel2S.Create(channelid, channelName, savetype, joinlimit, (int)channeltype, head_img_url);
            ProtocolDefine.Send(proto);
            ProtocolTools.Dispose(proto);
        }
        /// <summary>
        /// Asks ChannelApi for the neighbour channel id, replaces the chat manager's neighbour
        /// channel and joins it. Listeners learn the outcome through GetNeighborChannelBack with
        /// true or false.
        /// </summary>
        public void JoinNearByChannel() {
            ChannelApi.GetNearbyChannel((GetNearbyChannelBack2C data) =>
            {
                // The old neighbour channel is left only if it had an id and the new id differs.
                // If the id is the same, the join below still runs and, when a join is pending,
                // only restarts its timeout.
                if(!string.IsNullOrEmpty(CSSingleton<CSChatManager>.Instance.NeighborChannel.ChannelId)&&data.ChannelId!= CSSingleton<CSChatManager>.Instance.NeighborChannel.ChannelId)   
                    SignOutChannel(CSSingleton<CSChatManager>.Instance.NeighborChannel);
                CSSingleton<CSChatManager>.Instance.SetNeighborChannel(new CSChannel(ChannelType.Neighbor, data.ChannelId, "neighbor"));
                JoinChannel(CSSingleton<CSChatManager>.Instance.NeighborChannel);
                CSEventDispatcher.TriggerEvent("GetNeighborChannelBack", true);
            }, (string error) =>
            {
                SystemLog.Info(error);
                // On lookup failure the neighbour channel is given a null id, so JoinChannel and
                // SignOutChannel ignore it until the next successful lookup.
                CSSingleton<CSChatManager>.Instance.SetNeighborChannel(new CSChannel(ChannelType.Neighbor, null, "neighbor"));
                CSEventDispatcher.TriggerEvent("GetNeighborChannelBack", false);
            });
        }
        public void JoinWorldChannel() {
            ChannelApi.GetWorldChannel((GetWorldChannel2C data) =>
            {
                CSChannel c;
                // A join is sent only when the current channel is not already a world channel; a
                // failed join resets the world channel. Otherwise the world channel data is only
                // updated and GetWorldChannelBack is fired with it.
                if (CSSingleton<CSChatManager>.Instance.CurrentChannel.ChannelType != ChannelType.World)
                {
                    c = CSSingleton<CSChatManager>.Instance.SetWorldChannel(data, true);
                    JoinChannel(c, null, (string error) => { CSSingleton<CSChatManager>.Instance.ResetWorldChannel(); });
                }
                else {
                    c = CSSingleton<CSChatManager>.Instance.SetWorldChannel(data,false);
                    CSEventDispatcher.TriggerEvent("GetWorldChannelBack", c);
                }
            }, (string error) =>
            {
                SystemLog.Info(error);
                CSSingleton<CSChatManager>.Instance.ResetWorldChannel();
                // On lookup failure listeners receive a world channel with a null id and a prompt
                // string as its name.
                CSEventDispatcher.TriggerEvent("GetWorldChannelBack", new CSChannel(ChannelType.World, null, "请选择频道"));
            });
        }
        /// <summary>
        /// Refreshes the world channel data with the flag false and sends no join. If
        /// CSStateManager does not report CanUpdateWorldChannel as done, it returns at once without
        /// calling onDone or onFail.
        /// </summary>
        public void UpdateWorldChannelState(System.Action onDone, System.Action onFail) {
            if (!CSSingleton<CSStateManager>.Instance.IsStateDone(CAN_UPDATE_WORLD_CHANNEL))
                return;
            ChannelApi.GetWorldChannel((GetWorldChannel2C data) =>
            {
                CSSingleton<CSChatManager>.Instance.SetWorldChannel(data, false);
                if (onDone != null)
                    onDone();
            }, (string error) =>
            {
                SystemLog.Info(error);
                if (onFail != null)
                    onFail();
            });
        }
        public void ChangeChannelName(string channelid, string name) {
            ChangeChannelName2S proto = ChangeChannelName2S.Create(channelid,name);
            ProtocolDefine.Send(proto);
            ProtocolTools.Dispose(proto);
        }
        /// <summary>
        /// Channels without an id are ignored, matching JoinChannel.
        /// </summary>
        public void SignOutChannel(CSChannel channel) {
            if (string.IsNullOrEmpty(channel.ChannelId))
                return;
            SignOutChannel2S proto = SignOutChannel2S.Create(channel.ChannelId);
            ProtocolDefine.Send(proto);
            ProtocolTools.Dispose(proto);
        }
        public void KickOutChannel(string channelid, List<string> uids) {
            KickOutChannel2S proto = KickOutChannel2S.Create(channelid, uids);
            ProtocolDefine.Send(proto);
            ProtocolTools.Dispose(proto);
        }
        public void ShieldChannel(string channelid, StateType stateType) {
            if (string.IsNullOrEmpty(channelid))
                return;
            ShieldChannel2S proto = ShieldChannel2S.Create(channelid, stateType);
            ProtocolDefine.Send(proto);
            ProtocolTools.Dispose(proto);
        }
        /// <summary>
        /// Rebuilds a CSChannel from the reply and looks it up in the pending dictionaries. A
        /// callback is found only when this rebuilt key matches a stored one under CSChannel's
        /// equality.
        /// </summary>
        private void JoinChannelBack(JoinChannel2C data) {
            CSChannel c = new CSChannel((ChannelType)data.ChannelType,data.ChannelId,data.ChannelName);
            if (data.Ret == 0)
            {
                System.Action<CSChannel> onSuccess;
                if (joinChannelSuccessDic.ContainsKey(c))
                {
                    onSuccess = joinChannelSuccessDic[c];
                    if (onSuccess != null)
                        onSuccess(c);
                    joinChannelSuccessDic.Remove(c);
                }
            }
            else {
                System.Action<string> onFail;
                if (joinChannelFailDic.ContainsKey(c))
                {
                    onFail = joinChannelFailDic[c];
                    joinChannelFailDic.Remove(c);
                    string error = "加入频道失败";
                    // Ret 0 is success. Ret 4 gives a separate channel-full message, and any other
                    // code gives the generic join failure text.
                    if (data.Ret == 4)
                        error = "已爆满，请切换聊天室";
                    if (onFail != null)
                        onFail(error);
                }
            }

            // The timeout coroutine is stopped for any reply, success or failure, so the timeout
            // cannot also fire for this join.
            if (joinChannelFailCoroutineDic.ContainsKey(c))
            {
                ThreadManager.StopCoroutine(joinChannelFailCoroutineDic[c]);
                joinChannelFailCoroutineDic.Remove(c);
            }
        }
    }
}
