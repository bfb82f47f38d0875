/*
 * Reads a join-channel reply with seven fields from LitJson: the result code, message, channel id,
 * name and type, the save type and the sender's uuid. It also implements IMultCacheItem<int>.
 */
using DORVOZA;
using LitJson;

namespace DORVOZA.Common.Network
{
    public class JoinChannel2C : IReceiveProtocol, IMultCacheItem<int>
    {
        public int ID { get { return (int)ProtocolDefine.ProtocolCode.JoinChannel2C; } }

        public int Ret { get; private set; }

     
        public string Msg { get; private set; }

        public string ChannelId { get; private set; }

        public string ChannelName { get; private set; }

        public int ChannelType { get; private set; }

        public SaveType SType { get; private set; }

        public string FromUuid { get; private set; }

        public void Read(JsonData jd)
        {
            Ret = JsonUtil.ToInt(jd["ret"]);
            Msg = jd["msg"].ToString();
            ChannelId = jd["channelid"].ToString();
            ChannelName = jd["channelname"].ToString();
            ChannelType = JsonUtil.ToInt(jd["channeltype"]);
            // The integer is cast straight to SaveType, and a C# enum cast checks no range, so a
            // number with no matching member is kept as is.
            SType = (SaveType)JsonUtil.ToInt(jd["savetype"]);
            FromUuid = jd["fromuid"].ToString();
        }
    }
}
