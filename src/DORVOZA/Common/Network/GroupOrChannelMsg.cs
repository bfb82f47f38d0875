/*
 * Defines the JSON messages that group and channel management, login and reconnect use over MQTT,
 * plus one incoming reply. Each outgoing class derives from MqttSendMessage on MsgTopic.ToServer.
 * Its static Create asks ProtocolMgr.Instance for an instance by protocol code, casts it and fills
 * its properties; later, Write copies those properties into a LitJson JsonData under fixed keys.
 * Every message pairs with a ProtocolFactory<T> subclass whose ID returns the same code, so
 * Create's cast relies on the two agreeing. Several Write methods read the current user's Uuid
 * from Userself.Instance when they run, not when the message is created, so a user must be set
 * before those messages are written.
 */
namespace DORVOZA.Common.Network
{
    /// <summary>
    /// 退出群聊返回
    /// </summary>
    public class SignOutGroup2C : IReceiveProtocol, IMultCacheItem<int>
    {
        /// <summary>
        /// Returns the SignOutGroup2C code, the same value SignOutGroup2CFactory reports, so the
        /// reply and its factory resolve to one protocol.
        /// </summary>
        public int ID => (int)ProtocolDefine.ProtocolCode.SignOutGroup2C;

        /// <summary>
        /// The setters are private, so these values change only through Read.
        /// </summary>
        public int Ret { get; private set; }
        public string Msg { get; private set; }
        public int GroupId { get; private set; }
        public string Uuid { get; private set; }

        /// <summary>
        /// Fills all four properties from the server reply. JsonUtil.ToInt converts ret and
        /// groupid, while msg and uid go through ToString, so whatever JSON value arrives there is
        /// kept as text. No defaults are applied, so Read expects all four keys to be present.
        /// </summary>
        public void Read(LitJson.JsonData jd)
        {
            Ret = JsonUtil.ToInt(jd["ret"]);
            Msg = jd["msg"].ToString();
            GroupId = JsonUtil.ToInt(jd["groupid"]);
            // The user id arrives under the key "uid", the same key SignOutGroup2S writes, not
            // "uuid".
            Uuid = jd["uid"].ToString();
        }
    }

    /// <summary>
    /// Registers SignOutGroup2C under its protocol code, letting the protocol manager produce this
    /// reply type.
    /// </summary>
    class SignOutGroup2CFactory : ProtocolFactory<SignOutGroup2C>
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.SignOutGroup2C;
    }

    /// <summary>
    /// 修改频道名称
    /// </summary>
    public class ChangeChannelName2S : MqttSendMessage
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.ChangeChannelName2S;

        /// <summary>
        /// 频道id
        /// </summary>
        public string ChannelId { get; set; }

        /// <summary>
        /// 频道名称
        /// </summary>
        public string ChannelName { get; set; }

        /// <summary>
        /// Passing MsgTopic.ToServer to the base constructor marks the message as client-to-server.
        /// The other outgoing messages here do the same.
        /// </summary>
        public ChangeChannelName2S() : base(MsgTopic.ToServer) { }

        /// <summary>
        /// Gets the instance from ProtocolMgr by code instead of using new, then casts it. The
        /// explicit cast throws InvalidCastException if the manager returns another type for this
        /// code, which is why the factory ID and the message ID must match.
        /// </summary>
        public static ChangeChannelName2S Create(string channelid, string channelname)
        {
            ChangeChannelName2S proto = (ChangeChannelName2S)ProtocolMgr.Instance.Create((int)ProtocolDefine.ProtocolCode.ChangeChannelName2S);
            proto.ChannelId = channelid;
            proto.ChannelName = channelname;
            return proto;
        }

        /// <summary>
        /// Writes only the two fields given to Create, with no sender id, unlike CreateChannel2S
        /// and CreateGroup2S.
        /// </summary>
        public override void Write(LitJson.JsonData jd)
        {
            jd["channelid"] = ChannelId;
            jd["channelname"] = ChannelName;
        }
    }

    class ChangeChannelName2SFactory : ProtocolFactory<ChangeChannelName2S>
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.ChangeChannelName2S;
    }

    /// <summary>
    /// 修改群聊名称
    /// </summary>
    public class ChangeGroupName2S : MqttSendMessage
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.ChangeGroupName2S;

        /// <summary>
        /// 群id
        /// </summary>
        public int GroupId { get; set; }

        /// <summary>
        /// 群名称
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// Same outbound routing as the channel messages.
        /// </summary>
        public ChangeGroupName2S() : base(MsgTopic.ToServer) { }

        public static ChangeGroupName2S Create(int groupid, string groupname)
        {
            ChangeGroupName2S proto = (ChangeGroupName2S)ProtocolMgr.Instance.Create((int)ProtocolDefine.ProtocolCode.ChangeGroupName2S);
            proto.GroupId = groupid;
            proto.GroupName = groupname;
            return proto;
        }

        /// <summary>
        /// Groups are keyed by an int id, written here as a JSON number, while channels are keyed
        /// by a string id.
        /// </summary>
        public override void Write(LitJson.JsonData jd)
        {
            jd["groupid"] = GroupId;
            jd["groupname"] = GroupName;
        }
    }

    class ChangeGroupName2SFactory : ProtocolFactory<ChangeGroupName2S>
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.ChangeGroupName2S;
    }

    /// <summary>
    /// 创建频道
    /// </summary>
    public class CreateChannel2S : MqttSendMessage
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.CreateChannel2S;

        /// <summary>
        /// 频道Id
        /// </summary>
        public string ChannelId { get; set; }

        /// <summary>
        /// 频道名称
        /// </summary>
        public string ChannelName { get; set; }

        /// <summary>
        /// 频道类型 多种用|分割 文本，表情，语言，视频
        /// </summary>
        public int ChannelType { get; set; }

        /// <summary>
        /// 消息保存机制
        /// </summary>
        public SaveType SType { get; set; }

        /// <summary>
        /// 消息数量保存频道 传null ,按时间保存频道 传时间限制(秒)
        /// </summary>
        public uint JoinLimit { get; set; }

        /// <summary>
        /// 频道头像
        /// </summary>
        public string Head_Img_Url { get; set; }

        /// <summary>
        /// Inherits the same server-bound topic as the other send messages.
        /// </summary>
        public CreateChannel2S() : base(MsgTopic.ToServer) { }

        /// <summary>
        /// The parameter order (id, name, save type, limit, type, image) differs from the property
        /// order and from the JSON key order. Callers passing arguments by position must follow
        /// this signature.
        /// </summary>
        public static CreateChannel2S Create(string channelid, string channelName, SaveType savetype, uint joinlimit, int channeltype, string head_img_url)
        {
            CreateChannel2S proto = (CreateChannel2S)ProtocolMgr.Instance.Create((int)ProtocolDefine.ProtocolCode.CreateChannel2S);
            proto.ChannelId = channelid;
            proto.ChannelName = channelName;
            proto.SType = savetype;
            proto.JoinLimit = joinlimit;
            proto.ChannelType = channeltype;
            proto.Head_Img_Url = head_img_url;
            return proto;
        }

        /// <summary>
        /// Adds "fromuid" taken from the signed-in user at write time, so the sender is whoever
        /// Userself holds when the message is serialized.
        /// </summary>
        public override void Write(LitJson.JsonData jd)
        {
            jd["fromuid"] = Userself.Instance.UserBase.Uuid;
            jd["channelid"] = ChannelId;
            jd["channelname"] = ChannelName;
            // SType goes out as its underlying int value, so renumbering SaveType changes what the
            // server receives.
            jd["savetype"] = (int)SType;
            // JoinLimit is widened to long before being stored, so every uint value keeps its
            // magnitude. For example, 4000000000 stays 4000000000, whereas a cast to int would
            // turn it into -294967296.
            jd["joinlimit"] = (long)JoinLimit;
            jd["channeltype"] = ChannelType;
            jd["head_img_url"] = Head_Img_Url;
        }
    }

    class CreateChannel2SFactory : ProtocolFactory<CreateChannel2S>
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.CreateChannel2S;
    }

    /// <summary>
    /// 创建群聊
    /// </summary>
    public class CreateGroup2S : MqttSendMessage
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.CreateGroup2S;

        /// <summary>
        /// 邀请列表uuid字符串
        /// </summary>
        public System.Collections.Generic.List<string> Uuids { get; set; }

        /// <summary>
        /// Same server-bound topic as the other send messages.
        /// </summary>
        public CreateGroup2S() : base(MsgTopic.ToServer) { }

        /// <summary>
        /// Stores the caller's list reference. Items added to or removed from that list before
        /// Write runs still appear in the "uids" array.
        /// </summary>
        public static CreateGroup2S Create(System.Collections.Generic.List<string> uuids)
        {
            CreateGroup2S proto = (CreateGroup2S)ProtocolMgr.Instance.Create((int)ProtocolDefine.ProtocolCode.CreateGroup2S);
            proto.Uuids = uuids;
            return proto;
        }

        public override void Write(LitJson.JsonData jd)
        {
            jd["fromuid"] = Userself.Instance.UserBase.Uuid;
            // JsonUtil.ToJsonData turns the uuid list into the "uids" value when the message is
            // written.
            jd["uids"] = JsonUtil.ToJsonData(Uuids);
        }
    }

    class CreateGroup2SFactory : ProtocolFactory<CreateGroup2S>
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.CreateGroup2S;
    }

    /// <summary>
    /// 邀请群聊
    /// </summary>
    public class InviteGroup2S : MqttSendMessage
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.InviteGroup2S;

        /// <summary>
        /// 群id
        /// </summary>
        public int GroupId { get; set; }

        /// <summary>
        /// 邀请列表uuid字符串
        /// </summary>
        public System.Collections.Generic.List<string> Uuids { get; set; }

        /// <summary>
        /// Same server-bound topic as the other send messages.
        /// </summary>
        public InviteGroup2S() : base(MsgTopic.ToServer) { }

        /// <summary>
        /// Keeps the caller's list reference, as CreateGroup2S.Create does.
        /// </summary>
        public static InviteGroup2S Create(int groupid, System.Collections.Generic.List<string> uuids)
        {
            InviteGroup2S proto = (InviteGroup2S)ProtocolMgr.Instance.Create((int)ProtocolDefine.ProtocolCode.InviteGroup2S);
            proto.GroupId = groupid;
            proto.Uuids = uuids;
            return proto;
        }

        /// <summary>
        /// Sends the target group, the inviting user taken from Userself at write time, and the
        /// invited uuids.
        /// </summary>
        public override void Write(LitJson.JsonData jd)
        {
            jd["groupid"] = GroupId;
            jd["fromuid"] = Userself.Instance.UserBase.Uuid;
            jd["uids"] = JsonUtil.ToJsonData(Uuids);
        }
    }

    class InviteGroup2SFactory : ProtocolFactory<InviteGroup2S>
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.InviteGroup2S;
    }

    /// <summary>
    /// 踢出频道
    /// </summary>
    public class KickOutChannel2S : MqttSendMessage
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.KickOutChannel2S;

        /// <summary>
        /// 频道ID
        /// </summary>
        public string ChannelId { get; set; }

        /// <summary>
        /// 待踢出的列表uuid字符串
        /// </summary>
        public System.Collections.Generic.List<string> Uuids { get; set; }

        /// <summary>
        /// Same server-bound topic as the other send messages.
        /// </summary>
        public KickOutChannel2S() : base(MsgTopic.ToServer) { }

        public static KickOutChannel2S Create(string channelid, System.Collections.Generic.List<string> uuids)
        {
            KickOutChannel2S proto = (KickOutChannel2S)ProtocolMgr.Instance.Create((int)ProtocolDefine.ProtocolCode.KickOutChannel2S);
            proto.ChannelId = channelid;
            proto.Uuids = uuids;
            return proto;
        }

        /// <summary>
        /// Unlike the invite and create messages, the kick payload carries no "fromuid". Only the
        /// channel and the uuids to remove are sent.
        /// </summary>
        public override void Write(LitJson.JsonData jd)
        {
            jd["channelid"] = ChannelId;
            jd["uids"] = JsonUtil.ToJsonData(Uuids);
        }
    }

    class KickOutChannel2SFactory : ProtocolFactory<KickOutChannel2S>
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.KickOutChannel2S;
    }

    /// <summary>
    /// 踢出群聊
    /// </summary>
    public class KickOutGroup2S : MqttSendMessage
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.KickOutGroup2S;

        /// <summary>
        /// 群id
        /// </summary>
        public int GroupId { get; set; }

        /// <summary>
        /// 待踢出的列表uuid字符串
        /// </summary>
        public System.Collections.Generic.List<string> Uuids { get; set; }

        /// <summary>
        /// Same server-bound topic as the other send messages.
        /// </summary>
        public KickOutGroup2S() : base(MsgTopic.ToServer) { }

        public static KickOutGroup2S Create(int groupid, System.Collections.Generic.List<string> uuids)
        {
            KickOutGroup2S proto = (KickOutGroup2S)ProtocolMgr.Instance.Create((int)ProtocolDefine.ProtocolCode.KickOutGroup2S);
            proto.GroupId = groupid;
            proto.Uuids = uuids;
            return proto;
        }

        /// <summary>
        /// Mirrors KickOutChannel2S, but the group id is an int written as a JSON number.
        /// </summary>
        public override void Write(LitJson.JsonData jd)
        {
            jd["groupid"] = GroupId;
            jd["uids"] = JsonUtil.ToJsonData(Uuids);
        }
    }

    class KickOutGroup2SFactory : ProtocolFactory<KickOutGroup2S>
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.KickOutGroup2S;
    }

    /// <summary>
    /// string uuid {申请人uuid}
    /// string token {申请人token}
    /// string addr {游戏区服}
    /// string desc {角色签名}
    /// string ext {渠道充值的cp回传数据}
    /// string headimg {头像url}
    /// string level {角色等级}
    /// string name {角色昵称}
    /// string roleid {角色id}
    /// string rolename {角色名}
    /// string uid {cp方角色账号id}
    /// int age {年龄}
    /// int sex {性别}
    /// string channel {渠道}
    /// string channelsy {子渠道}
    /// string fngid {功能id}
    /// string fnpid {功能支付id}
    /// string fnpidraw {功能渠道id}
    /// string serverid {游戏服id}
    /// string device {机型}
    /// string did {32 MD5}
    /// string mac {mac地址}
    /// string mno {手机运营商}
    /// string nm {网络类型 wifi，2G，3G，4G}
    /// string pkg {pkgname}
    /// </summary>
    public class Login2S : MqttSendMessage
    {
        /// <summary>
        /// Login2S uses public fields instead of properties, and Write reads them as they stand
        /// when it runs.
        /// </summary>
        public override int ID => (int)ProtocolDefine.ProtocolCode.Login2S;
        /// <summary>
        /// uuid and token default to empty strings, so an unset value is written as "" rather than
        /// left out.
        /// </summary>
        public string uuid = "";
        public string token = "";
        /// <summary>
        /// The three nested info objects are created with the message, so Create can assign into
        /// them without null checks.
        /// </summary>
        public Dinfo dinfo = new Dinfo();
        public Pinfo pinfo = new Pinfo();
        public Uinfo uinfo = new Uinfo();
        public Login2S() : base(MsgTopic.ToServer) { }

        /// <summary>
        /// Dinfo holds the device fields, sent under "dinfo".
        /// </summary>
        public class Dinfo
        {
            public string client = "";
            public string device = "";
            public string did = "";
            public string mac = "";
            public string mno = "";
            public string nm = "";
            public string pkg = "";

            /// <summary>
            /// Builds a new JsonData on each call, with one key per field and the same names as the
            /// fields.
            /// </summary>
            public LitJson.JsonData ToJsonData()
            {
                LitJson.JsonData jd = new LitJson.JsonData();
                jd["client"] = client;
                jd["device"] = device;
                jd["did"] = did;
                jd["mac"] = mac;
                jd["mno"] = mno;
                jd["nm"] = nm;
                jd["pkg"] = pkg;
                return jd;
            }
        }

        /// <summary>
        /// Pinfo holds the channel and server fields, sent under "pinfo".
        /// </summary>
        public class Pinfo
        {
            public string channel = "";
            public string channelsy = "";
            public string fngid = "";
            public string fnpid = "";
            public string fnpidraw = "";
            public string serverid = "";

            /// <summary>
            /// Each call returns a new object, so the login payload never shares JsonData instances
            /// between calls.
            /// </summary>
            public LitJson.JsonData ToJsonData()
            {
                LitJson.JsonData jd = new LitJson.JsonData();
                jd["channel"] = channel;
                jd["channelsy"] = channelsy;
                jd["fngid"] = fngid;
                jd["fnpid"] = fnpid;
                jd["fnpidraw"] = fnpidraw;
                jd["serverid"] = serverid;
                return jd;
            }
        }

        /// <summary>
        /// Uinfo holds the role fields. Nine are strings defaulting to "", and age and sex are ints
        /// defaulting to 0.
        /// </summary>
        public class Uinfo
        {
            public string addr = "";
            public string desc = "";
            public string ext = "";
            public string headimg = "";
            public string level = "";
            public string name = "";
            public string roleid = "";
            public string rolename = "";
            public string uid = "";
            public int age = 0;
            public int sex = 0;

            /// <summary>
            /// age and sex are written as JSON numbers, and every other key as a string.
            /// </summary>
            public LitJson.JsonData ToJsonData()
            {
                LitJson.JsonData jd = new LitJson.JsonData();
                jd["addr"] = addr;
                jd["desc"] = desc;
                jd["ext"] = ext;
                jd["headimg"] = headimg;
                jd["level"] = level;
                jd["name"] = name;
                jd["roleid"] = roleid;
                jd["rolename"] = rolename;
                jd["uid"] = uid;
                jd["age"] = age;
                jd["sex"] = sex;
                return jd;
            }
        }

        /// <summary>
        /// Produces one object with uuid and token at the top level and three nested objects built
        /// by the helpers above.
        /// </summary>
        public override void Write(LitJson.JsonData jd)
        {
            jd["uuid"] = uuid;
            jd["token"] = token;
            jd["dinfo"] = dinfo.ToJsonData();
            jd["pinfo"] = pinfo.ToJsonData();
            jd["uinfo"] = uinfo.ToJsonData();
        }

        /// <summary>
        /// Spreads the 25 parameters in a fixed pattern: the first 2 go to the top level, the next
        /// 11 to uinfo, 6 to pinfo and the last 6 to dinfo. Most are adjacent strings, so arguments
        /// passed in the wrong position still compile and simply land under the wrong JSON keys.
        /// </summary>
        public static Login2S Create(string uuid, string token, string addr, string desc, string ext, string headimg, string level, string name, string roleid, string rolename, string uid, int age, int sex, string channel, string channelsy, string fngid, string fnpid, string fnpidraw, string serverid, string device, string did, string mac, string mno, string nm, string pkg)
        {
            Login2S proto = (Login2S)ProtocolMgr.Instance.Create((int)ProtocolDefine.ProtocolCode.Login2S);
            proto.uuid = uuid;
            proto.token = token;
            proto.uinfo.addr = addr;
            proto.uinfo.desc = desc;
            proto.uinfo.ext = ext;
            proto.uinfo.headimg = headimg;
            proto.uinfo.level = level;
            proto.uinfo.name = name;
            proto.uinfo.roleid = roleid;
            proto.uinfo.rolename = rolename;
            proto.uinfo.uid = uid;
            proto.uinfo.age = age;
            proto.uinfo.sex = sex;

            proto.pinfo.channel = channel;
            proto.pinfo.channelsy = channelsy;
            proto.pinfo.fngid = fngid;
            proto.pinfo.fnpid = fnpid;
            proto.pinfo.fnpidraw = fnpidraw;
            proto.pinfo.serverid = serverid;

            // The client value is fixed here and has no parameter, so every login built through
            // Create reports "android".
            proto.dinfo.client = "android";
            proto.dinfo.device = device;
            proto.dinfo.did = did;
            proto.dinfo.mac = mac;
            proto.dinfo.mno = mno;
            proto.dinfo.nm = nm;
            proto.dinfo.pkg = pkg;

            return proto;
        }
    }

    class Login2SFactory : ProtocolFactory<Login2S>
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.Login2S;
    }

    /// <summary>
    /// Socket 断开20.8.27
    /// </summary>
    public class Reconnect2S : MqttSendMessage
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.Reconnect2S;

        /// <summary>
        /// Recomputed from Userself on every read, so the uuid sent is the one current at write
        /// time and Create does not need it.
        /// </summary>
        public string Uuid => Userself.Instance.UserBase.Uuid;

        public string Token { get; set; }

        /// <summary>
        /// Same server-bound topic as the other send messages.
        /// </summary>
        public Reconnect2S() : base(MsgTopic.ToServer) { }

        public static Reconnect2S Create(string token)
        {
            Reconnect2S proto = (Reconnect2S)ProtocolMgr.Instance.Create((int)ProtocolDefine.ProtocolCode.Reconnect2S);
            proto.Token = token;
            return proto;
        }

        /// <summary>
        /// Sends the uuid and token pair, matching the top-level keys of Login2S.
        /// </summary>
        public override void Write(LitJson.JsonData jd)
        {
            jd["uuid"] = Uuid;
            jd["token"] = Token;
        }
    }

    class Reconnect2SFactory : ProtocolFactory<Reconnect2S>
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.Reconnect2S;
    }

    /// <summary>
    /// 屏蔽频道消息
    /// </summary>
    public class ShieldChannel2S : MqttSendMessage
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.ShieldChannel2S;

        /// <summary>
        /// 频道ID
        /// </summary>
        public string ChannelId { get; set; }

        /// <summary>
        /// 状态类型
        /// </summary>
        public StateType State { get; set; }

        /// <summary>
        /// Same server-bound topic as the other send messages.
        /// </summary>
        public ShieldChannel2S() : base(MsgTopic.ToServer) { }

        public static ShieldChannel2S Create(string channelid, StateType state)
        {
            ShieldChannel2S proto = (ShieldChannel2S)ProtocolMgr.Instance.Create((int)ProtocolDefine.ProtocolCode.ShieldChannel2S);
            proto.ChannelId = channelid;
            proto.State = state;
            return proto;
        }

        /// <summary>
        /// State is written as the underlying int of StateType, so the enum's numeric values form
        /// part of the protocol.
        /// </summary>
        public override void Write(LitJson.JsonData jd)
        {
            jd["channelid"] = ChannelId;
            jd["state"] = (int)State;
        }
    }

    class ShieldChannel2SFactory : ProtocolFactory<ShieldChannel2S>
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.ShieldChannel2S;
    }

    /// <summary>
    /// 退出频道
    /// </summary>
    public class SignOutChannel2S : MqttSendMessage
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.SignOutChannel2S;

        /// <summary>
        /// 频道ID
        /// </summary>
        public string ChannelId { get; set; }

        /// <summary>
        /// Same server-bound topic as the other send messages.
        /// </summary>
        public SignOutChannel2S() : base(MsgTopic.ToServer) { }

        public static SignOutChannel2S Create(string channelid)
        {
            SignOutChannel2S proto = (SignOutChannel2S)ProtocolMgr.Instance.Create((int)ProtocolDefine.ProtocolCode.SignOutChannel2S);
            proto.ChannelId = channelid;
            return proto;
        }

        /// <summary>
        /// Sends only the channel id. The server must work out the leaving user itself, because no
        /// uid key is included.
        /// </summary>
        public override void Write(LitJson.JsonData jd)
        {
            jd["channelid"] = ChannelId;
        }
    }

    class SignOutChannel2SFactory : ProtocolFactory<SignOutChannel2S>
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.SignOutChannel2S;
    }

    /// <summary>
    /// 退出群聊
    /// </summary>
    public class SignOutGroup2S : MqttSendMessage
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.SignOutGroup2S;

        /// <summary>
        /// 群ID
        /// </summary>
        public int GroupId { get; set; }

        /// <summary>
        /// Same server-bound topic as the other send messages.
        /// </summary>
        public SignOutGroup2S() : base(MsgTopic.ToServer) { }

        public static SignOutGroup2S Create(int groupid)
        {
            SignOutGroup2S proto = (SignOutGroup2S)ProtocolMgr.Instance.Create((int)ProtocolDefine.ProtocolCode.SignOutGroup2S);
            proto.GroupId = groupid;
            return proto;
        }

        /// <summary>
        /// Unlike SignOutChannel2S, the leaving user is sent under "uid", read from Userself at
        /// write time. SignOutGroup2C reads that same key back.
        /// </summary>
        public override void Write(LitJson.JsonData jd)
        {
            jd["uid"] = Userself.Instance.UserBase.Uuid;
            jd["groupid"] = GroupId;
        }
    }

    /// <summary>
    /// Last factory here. Like the others, its ID must equal the message's own ID for
    /// ProtocolMgr.Create and the cast in Create to line up.
    /// </summary>
    class SignOutGroup2SFactory : ProtocolFactory<SignOutGroup2S>
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.SignOutGroup2S;
    }
}
