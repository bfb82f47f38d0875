/*
 * Carries a group chat message over MQTT, published to the group's topic built from the numeric
 * GroupId. Create gets the instance from ProtocolMgr by protocol code and fills the sender from
 * the current user in Userself. It also sets the group id, group name, body, id and type. Write
 * sends the properties as they stand and nests the MessageData body under "msgdata". Read parses
 * the same keys back, converting groupid and msgtype to int. The factory class reports the same
 * protocol code.
 */
using LitJson;

namespace DORVOZA.Common.Network
{
    public class GroupChat2SandC : MqttSendMessage, IReceiveProtocol
    {
        private int groupid;
        private string groupname;
        private string fromuid;
        private string fromname;
        private int msgtype;
        private MessageData msgdata;
        private string msgid;

        public static GroupChat2SandC Create(int groupid,string groupname,MessageData msgdata,string msgid,int msgtype)
        {
            GroupChat2SandC c = (GroupChat2SandC)ProtocolMgr.Instance.Create((int)ProtocolDefine.ProtocolCode.GroupChat2SandC);
            c.FromUuid = Userself.Instance.UserBase.Uuid;
            c.FromName = Userself.Instance.UserBase.Name;
            c.GroupId = groupid;
            c.GroupName = groupname;
            c.MsgData = msgdata;
            c.MsgId = msgid;
            c.MsgType = msgtype;
            return c;
        }

        public override int ID
        {
            get
            {
                return (int)ProtocolDefine.ProtocolCode.GroupChat2SandC;
            }
        }

        public override string Topic
        {
            get
            {
                // The int id is rendered as text, so group 42 publishes to "/chat/group/42".
                return string.Format(topic, GroupId.ToString());
            }
        }

        public int GroupId { get => groupid; set => groupid = value; }
        public string GroupName { get => groupname; set => groupname = value; }
        public string FromUuid { get => fromuid; set => fromuid = value; }
        public string FromName { get => fromname; set => fromname = value; }
        public int MsgType { get => msgtype; set => msgtype = value; }
        public MessageData MsgData { get => msgdata; set => msgdata = value; }
        public string MsgId { get => msgid; set => msgid = value; }

        public GroupChat2SandC()
            : base(MsgTopic.ToGroupChat)
        {
        }

        public override void Write(JsonData jd)
        {
            jd["groupid"] = GroupId;
            jd["groupname"] = GroupName;
            // Unlike the one-to-one message, the sender comes from the FromUuid and FromName
            // properties, which Create fills from the current user.
            jd["fromuid"] = FromUuid;
            jd["fromname"] = FromName;
            jd["msgtype"] = MsgType;
            // MsgData must be non-null; its Write fills a fresh object that is stored as the
            // nested "msgdata" value.
            JsonData tempjd = new JsonData();
            MsgData.Write(tempjd);
            jd["msgdata"] = tempjd;
            jd["msgid"] = MsgId;
        }
        public void Read(JsonData jd)
        {
            // The group id arrives as JSON and is converted with JsonUtil.ToInt, matching the int
            // that Write stores.
            GroupId = JsonUtil.ToInt(jd["groupid"]);
            GroupName = jd["groupname"].ToString();
            FromUuid = jd["fromuid"].ToString();
            FromName = jd["fromname"].ToString();
            MsgType = JsonUtil.ToInt( jd["msgtype"]);
            MsgData = new MessageData();
            MsgData.Read(jd["msgdata"]);
            MsgId = jd["msgid"].ToString();
        }
    }
    class GroupChat2SandCFactory : ProtocolFactory<GroupChat2SandC>
    {
        public override int ID
        {
            get
            {
                return (int)ProtocolDefine.ProtocolCode.GroupChat2SandC;
            }
        }
    }
}
