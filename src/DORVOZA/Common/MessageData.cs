/*
 * Holds one chat message as a set of header properties plus an attach JSON object for media
 * fields, and maps it to and from LitJson data. Read fills an instance from a received JsonData,
 * and Write emits the same keys with fixed status and direction values. A single owner id, name
 * and key are derived from the chat type and direction. OnValueUpdate lets a listener follow
 * send-state and listened-state changes. The shared static STime and message-id counter are common
 * to all instances.
 */
using LitJson;
using UnityEngine;
using System;
namespace DORVOZA.Common
{
    public class MessageData
    {
        /// <summary>
        /// Every Read overwrites this and every Write emits it, so it holds the value from the most
        /// recently read message, whatever instance did the reading.
        /// </summary>
        public static int STime { get; set; }

        // 消息发送状态监听
        public event Action<MessageData> OnValueUpdate;
        public string msgId { get; set; }
        public string timeStamp { get; set; }

        /// <summary>
        /// Filled in three ways: the msgType setter puts in an image or voice placeholder, the Text
        /// setter only works for TEXT or Special, and Read copies the raw JSON content.
        /// </summary>
        private string content;
        public ChatType chatType { get; set; }
        public SingleType singleType { get; set; }
        public GroupType groupType { get; set; }
        public ChannelType channelType { get; set; }
        public bool isHorn { get; set; }
        public SendingDirection sendingDirection { get; set; }

        private MessageType _msgType;
        /// <summary>
        /// Set msgType before Text, because Text is ignored unless the type is already TEXT or
        /// Special. Setting IMAGE or VOICE replaces any existing content with a placeholder. Read
        /// assigns _msgType directly, so content from JSON is kept.
        /// </summary>
        public MessageType msgType
        {
            get {
                return this._msgType;
            }
            set {
                _msgType = value;
                if (value == MessageType.IMAGE)
                {
                    this.content = "[图片]";
                }
                else if (value == MessageType.VOICE)
                {
                    this.content = "[语音]";
                }
            }
        }
        public string fromName { get; set; }
        public string fromId { get; set; }
        public string toName { get; set; }
        public string toId { get; set; }

        /// <summary>
        /// The attachment properties all keep their values in this object. After Read it is
        /// whatever the JSON held under "attach", and it may be null.
        /// </summary>
        JsonData attach { get; set; }

        /// <summary>
        /// Shared by all instances and never reset, so every call to CreateMsgId gets a new suffix
        /// number.
        /// </summary>
        private static uint msgIdNum = 0;
        // 生成msgid
        public static string CreateMsgId(MessageType msgType, string fromid, string toid, DateTime date)
        {
            // The parts are joined with no separator: type 2, from "a", to "b", counter 7 gives
            // "2ab7" followed by the 14-digit date.
            return ((int)msgType) + fromid + toid + (msgIdNum++) + date.ToString("yyyyMMddHHmmss");
        }

        /// <summary>
        /// The attachment setters run here so attach always starts as a JSON object; Read can set it
        /// to null, which the attachment getters treat as no attachment.
        /// </summary>
        public MessageData()
        {
            this.Url = "";
            this.ImageSize = Vector2.zero;
            this.Md5 = "";
            this.Duration = 0;
            this.IsListen = false;
            this.isHorn = false;
            this.AudioText = "";
            this.sendingDirection = SendingDirection.Receive;
        }
        /// <summary>
        /// Used by every attachment setter. It creates the object when attach is null and forces
        /// its JSON type to Object before a key is written.
        /// </summary>
        private void EnsureAttach()
        {
            if (this.attach == null)
            {
                this.attach = new JsonData();
            }
            this.attach.SetJsonType(JsonType.Object);
        }

        private SendState m_sendState = SendState.None;
        /// <summary>
        /// The event only fires for outgoing messages. The constructor sets the direction to
        /// Receive, so change sendingDirection to Send before updating sendState.
        /// </summary>
        public SendState sendState {
            get {
                return m_sendState;
            }
            set {
                m_sendState = value;
                if (sendingDirection == SendingDirection.Send && this.OnValueUpdate != null ) {
                    OnValueUpdate(this);
                }
            }
        }

        /// <summary>
        /// Only a received SINGLE message is owned by its sender (fromId). Every other case, sent
        /// or received, group or otherwise, uses toId.
        /// </summary>
        public string OwnerID
        {
            get
            {
                if (sendingDirection == SendingDirection.Receive)
                {
                    switch (this.chatType)
                    {
                        case ChatType.SINGLE:
                            return fromId;
                        case ChatType.GROUP:
                            return toId;
                        default:
                            return toId;
                    }
                }
                else
                {
                    switch (this.chatType)
                    {
                        case ChatType.SINGLE:
                            return toId;
                        case ChatType.GROUP:
                            return toId;
                        default:
                            return toId;
                    }
                }

            }
        }
        public string OwnerName
        {
            get
            {
                if (sendingDirection == SendingDirection.Receive)
                {
                    switch (this.chatType)
                    {
                        case ChatType.SINGLE:
                            return fromName;
                        case ChatType.GROUP:
                            return toName;

                        default:
                            return toName;
                    }
                }
                else
                {
                    switch (this.chatType)
                    {
                        case ChatType.SINGLE:
                            return toName;
                        case ChatType.GROUP:
                            return toName;

                        default:
                            return toName;
                    }
                }
            }
        }
        /// <summary>
        /// The prefix keeps private and group owners apart: SINGLE with OwnerID "42" gives "P42",
        /// GROUP gives "G42", and other chat types give the bare id.
        /// </summary>
        public string OwnerKey
        {
            get
            {
                switch (this.chatType)
                {
                    case ChatType.SINGLE: return "P" + this.OwnerID;
                    case ChatType.GROUP: return "G" + this.OwnerID;
                    default: return this.OwnerID;
                }
            }
        }

        /// <summary>
        /// Writes are silently dropped for types other than TEXT and Special, and image or voice
        /// content stays as its placeholder.
        /// </summary>
        public string Text
        {
            get
            {
                return content;
            }
            set
            {
                if (this.msgType == MessageType.TEXT || this.msgType == MessageType.Special)
                {
                    this.content = value;
                }
            }
        }
        //图片，音频的链接
        public string Url
        {
            get
            {
                // This returns null when there is no attach object or when "url" is not a JSON
                // string, so callers must handle null even though the constructor stores "".
                if (this.attach == null || !this.attach.IsObject)
                {
                    return null;
                }
                JsonData jd = this.attach["url"];
                if (!jd.IsString)
                {
                    return null;
                }
                return jd.ToString();
            }
            set
            {
                this.EnsureAttach();
                this.attach["url"] = value;
            }
        }
        //图片的尺寸
        public Vector2 ImageSize
        {
            get
            {
                if (this.attach != null && this.attach.IsObject)
                {
                    // Width and height are read back through JsonUtil.ToInt, and the result is
                    // zero when there is no attach object.
                    return new Vector2(JsonUtil.ToInt(this.attach["w"]), JsonUtil.ToInt(this.attach["h"]));
                }
                return Vector2.zero;
            }
            set
            {
                this.EnsureAttach();
                // The float components of the vector are stored as they are. The getter turns them
                // back into whole numbers.
                this.attach["w"] = value.x;
                this.attach["h"] = value.y;
            }
        }
        //图片：文件的大小；音频：文件的大小
        public int FileSize
        {
            get
            {
                if (this.attach != null && this.attach.IsObject)
                {
                    // No setter writes "size", so this value only exists when Read received it
                    // inside attach. Otherwise it is 0.
                    return JsonUtil.ToInt(this.attach["size"]);
                }
                return 0;
            }
        }
        //图片、音频，文件的md5码
        public string Md5
        {
            get
            {
                if (this.attach == null || !this.attach.IsObject)
                {
                    return null;
                }
                JsonData jd = this.attach["md5"];
                if (!jd.IsString)
                {
                    return null;
                }
                return jd.ToString();
            }
            set
            {
                this.EnsureAttach();
                this.attach["md5"] = value;
            }
        }
        //音频的持续时间
        public int Duration
        {
            get
            {
                if (this.attach != null && this.attach.IsObject)
                {
                    return JsonUtil.ToInt(this.attach["duration"]);
                }
                return 0;
            }
            set
            {
                this.EnsureAttach();
                this.attach["duration"] = value;
            }
        }
        public bool IsListen
        {
            get
            {
                if (this.attach != null && this.attach.IsObject)
                {
                    return JsonUtil.ToBoolean(this.attach["islisten"]);
                }
                // With no attach object, the message counts as already listened to.
                return true;
            }
            set
            {
                this.EnsureAttach();
                this.attach["islisten"] = value;
                // Unlike sendState, this fires for both directions. It is called from the
                // constructor, but no handler can be subscribed at that point.
                if (this.OnValueUpdate != null) OnValueUpdate(this);
            }
        }
        public string AudioText
        {
            get
            {
                if (this.attach == null || !this.attach.IsObject)
                {
                    return null;
                }
                JsonData jd = this.attach["text"];
                if (!jd.IsString)
                {
                    return null;
                }
                return jd.ToString();
            }
            set
            {
                this.EnsureAttach();
                this.attach["text"] = value;
            }
        }

        /// <summary>
        /// Each listed key is read without a presence check. The chat type chooses which subtype
        /// enum gets "subtype".
        /// </summary>
        public void Read(JsonData jd)
        {
            this.msgId = jd["msgid"].ToString();
            this.content = jd["content"].ToString();
            this.timeStamp = jd["time"].ToString();
            // This sets the shared static, so reading any message changes STime for every
            // instance.
            MessageData.STime = JsonUtil.ToInt(jd["stime"]);
            // The backing field is set directly so the placeholder logic in the msgType setter
            // does not overwrite the content just read.
            this._msgType = (MessageType)JsonUtil.ToInt(jd["msgtype"]);
            this.fromName = jd["fromname"].ToString();
            this.fromId = jd["fromid"].ToString();
            this.toName = jd["toname"].ToString();
            this.toId = jd["toid"].ToString();
            // The JSON attach replaces the defaults written by the constructor. If it is null, the
            // attachment getters fall back to null, zero or true.
            this.attach = jd["attach"];
            this.isHorn = false;
            this.chatType = (ChatType)JsonUtil.ToInt(jd["chattype"]);
            if (this.chatType == ChatType.SINGLE)
            {
                this.singleType = (SingleType)JsonUtil.ToInt(jd["subtype"]);
            }
            else if (this.chatType == ChatType.GROUP)
            {
                this.groupType = (GroupType)JsonUtil.ToInt(jd["subtype"]);
            }
            else if (this.chatType == ChatType.CHANNEL)
            {
                this.channelType = (ChannelType)JsonUtil.ToInt(jd["subtype"]);
                // isHorn is only taken for channel messages, and a missing key counts as false.
                // Other chat types keep the false set above.
                this.isHorn = JsonUtil.ToBoolean(JsonUtil.Get(jd, "isHorn", false));
            }
            else
            {
                // For an unknown chat type, only the error is logged. The subtype fields keep
                // their previous values.
                SystemLog.DebugError("No Such SubType");
            }
        }
        /// <summary>
        /// Status and direction are always written as 1, whatever sendState and sendingDirection
        /// hold.
        /// </summary>
        public void Write(JsonData jd)
        {
            jd["time"] = this.timeStamp;
            jd["msgid"] = this.msgId;
            jd["stime"] = MessageData.STime;
            jd["status"] = 1;
            jd["dir"] = 1;
            jd["msgtype"] = (int)this.msgType;
            jd["fromname"] = this.fromName;
            jd["fromid"] = this.fromId;
            jd["toname"] = this.toName;
            jd["toid"] = this.toId;
            jd["content"] = this.content;
            // When attach is null the key is left out of jd, rather than written as null.
            if (this.attach != null)
                jd["attach"] = this.attach;

            if (this.chatType == ChatType.SINGLE)
            {
                jd["subtype"] = (int)this.singleType;
            }
            else if (this.chatType == ChatType.GROUP)
            {
                jd["subtype"] = (int)this.groupType;
            }
            else {
                // Every chat type other than SINGLE and GROUP, including unknown ones, is written
                // as a channel subtype plus isHorn.
                jd["subtype"] = (int)this.channelType;
                jd["isHorn"] = this.isHorn;
            }
            jd["chattype"] = (int)this.chatType;
        }
    }
}
