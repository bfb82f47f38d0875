/*
 * Reads the server's reply to a channel chat message: the result code, text, channel id, message
 * id and an optional ban time.
 */
using DORVOZA;
using LitJson;

namespace DORVOZA.Common.Network
{
    public class IsChannelChatSuccess2C : IReceiveProtocol, IMultCacheItem<int>
    {
        public int ID { get { return (int)ProtocolDefine.ProtocolCode.IsChannelChatSuccess2C; } }

        public int Ret { get; private set; }

        public string Msg { get; private set; }

        public string ChannelId { get; private set; }

        public string MsgId { get; private set; }

        public int BanTime { get; private set; }

        public void Read(JsonData jd)
        {
            Ret = JsonUtil.ToInt(jd["ret"]);
            Msg = jd["msg"].ToString();
            ChannelId = jd["channelid"].ToString();
            MsgId = jd["msgid"].ToString();
            // Here bantime may be absent. If reading it throws, the exception is only logged and
            // BanTime keeps its earlier value, which is 0 on a fresh instance; the fields above
            // are already set.
            try
            {
                BanTime = JsonUtil.ToInt(jd["bantime"]);
            }
            catch
            {
                SystemLog.Debug("IsChannelChatSuccess2C没有bantime字段");
            }
        }
    }
}
