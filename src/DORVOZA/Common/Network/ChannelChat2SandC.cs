/*
 * Carries one channel chat message as JSON over MQTT, published to the channel topic built from
 * ChannelId. Create gets a fresh instance from ProtocolMgr by the ChannelChat2SandC protocol code
 * and fills every field. Write serializes the fields for sending, and Read restores them from a
 * received message. Unlike the user and group chat messages, the body here is a plain string
 * rather than a nested MessageData object. The factory class reports the same protocol code and
 * creates instances with the parameterless constructor.
 */
using LitJson;

namespace DORVOZA.Common.Network
{
    public class ChannelChat2SandC : MqttSendMessage, IReceiveProtocol
    {
        private string channelid;
        private string channelname;
        private int channeltype;
        private string fromuid;
        private string fromname;
        private int msgtype;
        private string msgdata;
        private string msgid;
        public static ChannelChat2SandC Create(string channelid,string channelname,int channeltype,
            string fromuuid,string fromname,int msgtype,string msgdata,string msgid)
        {
            // The cast relies on ProtocolMgr returning a ChannelChat2SandC for this code; any
            // other type would throw InvalidCastException.
            ChannelChat2SandC c = (ChannelChat2SandC)ProtocolMgr.Instance.Create((int)ProtocolDefine.ProtocolCode.ChannelChat2SandC);
            c.ChannelId = channelid;
            c.ChannelName = channelname;
            c.ChannelType = channeltype;
            c.FromUuid = fromuuid;
            c.FromName = fromname;
            c.MsgType = msgtype;
            c.MsgData = msgdata;
            c.MsgId = msgid;
            return c;
        }

        public override int ID
        {
            get
            {
                return (int)ProtocolDefine.ProtocolCode.ChannelChat2SandC;
            }
        }

        public override string Topic
        {
            get
            {
                // The base constructor chose the channel pattern, so channel "abc" publishes to
                // "/chat/channel/abc".
                return string.Format(topic, ChannelId);
            }
        }

        public string ChannelId { get => channelid; set => channelid = value; }
        public string ChannelName { get => channelname; set => channelname = value; }
        public int ChannelType { get => channeltype; set => channeltype = value; }
        public string FromUuid { get => fromuid; set => fromuid = value; }
        public string FromName { get => fromname; set => fromname = value; }
        public int MsgType { get => msgtype; set => msgtype = value; }
        public string MsgData { get => msgdata; set => msgdata = value; }
        public string MsgId { get => msgid; set => msgid = value; }

        public ChannelChat2SandC()
            : base(MsgTopic.ToChannelChat)
        {
        }

        public override void Write(JsonData jd)
        {
            jd["channelid"] = ChannelId;
            jd["channelname"] = ChannelName;
            jd["channeltype"] = ChannelType;
            // The later assignment to "fromuid" replaces this value, so the sent "fromuid" is
            // FromUuid rather than the current user's id; "channelid" is likewise written twice
            // with the same value.
            jd["fromuid"] = Userself.Instance.UserBase.Uuid;
            jd["fromname"] = FromName;
            jd["msgtype"] = MsgType;
            jd["msgdata"] = MsgData;
            jd["msgid"] = MsgId;
            jd["fromuid"] = FromUuid;
            jd["channelid"] = ChannelId;

        }
        public void Read(JsonData jd)
        {
            // The keys must match the ones Write emits, e.g. "fromuid" for FromUuid; numbers go
            // through JsonUtil.ToInt, while text uses ToString.
            ChannelId = jd["channelid"].ToString();
            ChannelName = jd["channelname"].ToString();
            ChannelType = JsonUtil.ToInt(jd["channeltype"]);
            FromUuid = jd["fromuid"].ToString();
            FromName = jd["fromname"].ToString();
            MsgType = JsonUtil.ToInt(jd["msgtype"]);
            MsgData = jd["msgdata"].ToString();
            MsgId = jd["msgid"].ToString();
        }
    }
    /// <summary>
    /// Reports the same protocol code as the message; the inherited Create builds instances through
    /// the parameterless constructor.
    /// </summary>
    class ChannelChat2SandCFactory : ProtocolFactory<ChannelChat2SandC>
    {
        public override int ID
        {
            get
            {
                return (int)ProtocolDefine.ProtocolCode.ChannelChat2SandC;
            }
        }
    }
}
