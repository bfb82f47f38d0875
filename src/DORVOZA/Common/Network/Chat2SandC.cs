/*
 * Carries a one-to-one chat message over MQTT, published to the recipient's topic built from
 * ToUuid. Create gets the instance from ProtocolMgr by protocol code and stamps the current user
 * from Userself as sender. It also sets the recipient, body, id and type. Write nests the
 * MessageData body as its own JSON object under "msgdata", and Read rebuilds it into a new
 * MessageData. The factory class exposes the same protocol code.
 */
using LitJson;

namespace DORVOZA.Common.Network
{
    public class Chat2SandC : MqttSendMessage,IReceiveProtocol
    {
        private string fromuuid;
        private string fromname;
        private string touuid;
        private MessageData msgdata;
        private string msgid;
        private int msgtype;

        public static Chat2SandC Create(string touuid, MessageData msgdata, string msgid,int msgtype)
        {
            Chat2SandC c = (Chat2SandC)ProtocolMgr.Instance.Create((int)ProtocolDefine.ProtocolCode.Chat2SandC);
            c.FromUuid = Userself.Instance.UserBase.Uuid;
            c.FromName = Userself.Instance.UserBase.Name;
            c.ToUuid = touuid;
            c.MsgData = msgdata;
            c.MsgId = msgid;
            c.MsgType = msgtype;
            return c;
        }
        
        public override int ID
        {
            get
            {
                return (int)ProtocolDefine.ProtocolCode.Chat2SandC;
            }
        }

        public override string Topic
        {
            get
            {
                // For recipient "u1" this gives "/chat/user/u1".
                return string.Format(topic, ToUuid);
            }
        }

        public string FromUuid { get => fromuuid; set => fromuuid = value; }
        public string FromName { get => fromname; set => fromname = value; }
        public string ToUuid { get => touuid; set => touuid = value; }
        public MessageData MsgData { get => msgdata; set => msgdata = value; }
        public string MsgId { get => msgid; set => msgid = value; }
        public int MsgType { get => msgtype; set => msgtype = value; }

        public Chat2SandC()
            : base(MsgTopic.ToChat)
        {
        }

        public override void Write(JsonData jd)
        {
            // The sender fields are taken from the current user at write time, not from FromUuid
            // or FromName, so values set on those properties are not sent.
            jd["fromuid"] = Userself.Instance.UserBase.Uuid;
            jd["fromname"] = Userself.Instance.UserBase.Name;
            // MsgData must be non-null here; its Write fills a fresh object, which becomes the
            // nested "msgdata" value.
            JsonData tempjd = new JsonData();
            MsgData.Write(tempjd);
            jd["msgdata"] = tempjd;
            jd["msgid"] = MsgId;
            jd["msgtype"] = MsgType;
            jd["touid"] = ToUuid;
        }
        public void Read(JsonData jd)
        {
            FromUuid = jd["fromuid"].ToString();
            FromName = jd["fromname"].ToString();
            // The key is "touid", matching Write, even though the property is ToUuid.
            ToUuid = jd["touid"].ToString();
            MsgId = jd["msgid"].ToString();
            MsgType = JsonUtil.ToInt( jd["msgtype"]);
            // A new MessageData is created on every read, so any earlier body is replaced rather
            // than merged.
            MsgData = new MessageData();
            MsgData.Read(jd["msgdata"]);
        }
    }

    class Chat2SandCFactory : ProtocolFactory<Chat2SandC>
    {
        public override int ID
        {
            get
            {
                return (int)ProtocolDefine.ProtocolCode.Chat2SandC;
            }
        }
    }
}
