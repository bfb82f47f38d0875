/*
 * Reads a reply carrying a result code, text, channel id, numeric channel type and one user id.
 * Each Read overwrites the previous values.
 */
using DORVOZA;
using LitJson;

namespace DORVOZA.Common.Network
{
    public class SignOutChannel2C : IReceiveProtocol, IMultCacheItem<int>
    {
        public int ID { get { return (int)ProtocolDefine.ProtocolCode.SignOutChannel2C; } }

        public int Ret { get; private set; }

        public string Msg { get; private set; }

        public string ChannelId { get; private set; }

        public int ChannelType { get; private set; }

        public string Uuid { get; private set; }

        public void Read(JsonData jd)
        {
            Ret = JsonUtil.ToInt(jd["ret"]);
            Msg = jd["msg"].ToString();
            ChannelId = jd["channelid"].ToString();
            ChannelType = JsonUtil.ToInt(jd["channeltype"]);
            // The JSON key is uid while the property is Uuid, the same naming pairing used for
            // fromuid and FromUuid in the other messages.
            Uuid = jd["uid"].ToString();
        }
    }
}
