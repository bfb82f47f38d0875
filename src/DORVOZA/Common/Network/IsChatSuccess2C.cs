/*
 * Reads the server's reply to a private chat message: the result code, text, target user id,
 * message id and ban time.
 */
using DORVOZA;
using LitJson;

namespace DORVOZA.Common.Network
{
    public class IsChatSuccess2C : IReceiveProtocol, IMultCacheItem<int>
    {
        public int ID { get { return (int)ProtocolDefine.ProtocolCode.IsChatSuccess2C; } }

        public int Ret { get; private set; }

        public string Msg { get; private set; }

        public string ToUuid { get; private set; }

        public string MsgId { get; private set; }

        public int BanTime { get; private set; }

        public void Read(JsonData jd)
        {
            Ret = JsonUtil.ToInt(jd["ret"]);
            Msg = jd["msg"].ToString();
            ToUuid = jd["touid"].ToString();
            MsgId = jd["msgid"].ToString();
            // Unlike the channel reply, bantime has no try/catch here. Any exception from this
            // line reaches the caller of Read after the earlier fields have already been set.
            BanTime = JsonUtil.ToInt(jd["bantime"]);
        }
    }
}
