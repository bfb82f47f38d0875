/*
 * Models chat messages and the helpers around them. A CSMessage is either built for sending,
 * taking the current user and channel from CSChatManager and generating an id, or built empty and
 * then filled by ReadFromMsgData. WriteToMsgData copies an outgoing message into MsgData, and the
 * voice and card subclasses extend both copies with their own MsgData fields. CSChannel identifies
 * a channel by type and id alone. CSTranslateData fills public fields of objects from LitJson data
 * by reflection. CSUser wraps a User and normalizes its head image and address.
 */
using System;
using System.Collections.Generic;
using LitJson;
using DORVOZA.Common;
using DORVOZA.CCHalf.Util;
using DORVOZA.CCHalf.Controller;

namespace DORVOZA.CCHalf.Model
{
    /// <summary>
    /// Base chat message. The base constructor reads MessageType and assigns Text, and both are
    /// virtual, so subclass overrides already affect the generated id and where the text is stored
    /// during construction.
    /// </summary>
    public class CSMessage
    {
        protected CSUser m_fromUser;
        /// <summary>
        /// Wait after construction for sending, Success once ReadFromMsgData has filled the
        /// message.
        /// </summary>
        public CSMessageState state;
        /// <summary>
        /// Horn flag; it is written out on every send but read back only for channel chat.
        /// </summary>
        public bool isHorn;

        public DateTime Date { get; set; }

        public CSUser FromUser
        {
            get { return m_fromUser; }
            set { m_fromUser = value; }
        }

        public virtual string Text { get; set; }

        public virtual MessageType MessageType
        {
            get { return MessageType.TEXT; }
        }

        public string MsgId { get { return m_msgid; } }
        private string m_msgid;

        // 消息编号
        private static uint msgNum = 0;

        // 一次性消息的构造方法
        // 只会用在: 发送消息, 读取文件消息
        // 一旦构造, 不会再赋值.
        public CSMessage()
            : this("", DateTime.Now)
        {
        }
        //显示的频道
        public CSChannel Channel = new CSChannel();
        public CSMessage(string text, DateTime date)
        {
            // Sender and channel are taken from CSChatManager at construction time, so a message
            // keeps the user and channel that were current when it was built.
            FromUser = CSSingleton<CSChatManager>.Instance.CurrentUser;
            // Both the literal two-character escapes (backslash r, backslash n) and real CR/LF
            // characters become spaces, so the text always stays on one line.
            Text = text.Replace("\\r", " ").Replace("\\n", " ").Replace('\r', ' ').Replace('\n', ' '); ;
            Date = date;
            // CSChannel is a struct, so this stores a copy; later changes to the manager's current
            // channel don't reach this message.
            Channel = CSSingleton<CSChatManager>.Instance.CurrentChannel;
            // String concatenation: the numeric type value is turned into text, not added. It is
            // followed by the sender uuid, the channel id, the process-wide counter (incremented
            // by every message built this way) and the date to the second. Two messages built in
            // the same second still differ by the counter.
            m_msgid = (int)MessageType+ FromUser._User.UserBase.Uuid+ Channel.ChannelId + (msgNum++).ToString()+Date.ToString("yyyyMMddHHmmss");
            state = CSMessageState.Wait;
        }

        public CSMessage(string text):this(text,DateTime.Now)
        {
        }

        // 发送时填入到MsgData中
        public virtual void WriteToMsgData()
        {
            // The date goes out as a timestamp through HttpApi.GetTimeStamp; ReadFromMsgData turns
            // it back with HttpApi.GetTime.
            MsgData.TimeStamp = Common.Network.HttpApi.GetTimeStamp(Date);
            MsgData.MsgId = MsgId;
            MsgData._MsgType = MessageType;

            MsgData.FromName = FromUser._User.UserBase.Name;
            MsgData.FromId = FromUser._User.UserBase.Uuid;
            MsgData.ToName = Channel.ChannelName;
            MsgData.ToId = Channel.ChannelId;
            MsgData.Content = Text;

            // Outgoing messages are always marked as channel chat, with the channel's name and id
            // in the To fields.
            MsgData._ChatType = ChatType.CHANNEL;
            MsgData._ChannelType = Channel.ChannelType;
            MsgData.IsHorn = isHorn;
        }

        // 变成消息后, 从MsgData中读取
        public virtual void ReadFromMsgData()
        {
            // Reading overwrites what the constructor took from the current user; the sender is
            // looked up by FromId through CSUserController.
            Date = Common.Network.HttpApi.GetTime(MsgData.TimeStamp.ToString());
            FromUser = CSSingleton<CSUserController>.Instance.GetUser(MsgData.FromId);
            Text = MsgData.Content;
            // 如果是频道消息
            if (MsgData._ChatType == ChatType.CHANNEL)
            {

                // Channel is this message's own struct copy, so these writes don't touch
                // CSChatManager's current channel. For other chat types, the channel and horn flag
                // keep the values they had before this call.
                Channel.ChannelId = MsgData.ToId;
                Channel.ChannelName = MsgData.ToName;
                Channel.ChannelType = MsgData._ChannelType;
                isHorn = MsgData.IsHorn;
            }

            // The received id replaces the one generated in the constructor.
            m_msgid = MsgData.MsgId;

            state = CSMessageState.Success;
        }
    }

    /// <summary>
    /// Voice message; its Text is stored in Audio.text, and the voice code travels in MsgData.Url.
    /// </summary>
    public class CSAudioMessage : CSMessage
    {
        /// <summary>
        /// Field initializers run before the base constructor, so Audio already exists when the
        /// base constructor assigns Text through the override below.
        /// </summary>
        public Voice Audio = new Voice();

        public override MessageType MessageType
        {
            get { return MessageType.VOICE; }
        }
        public override string Text
        {
            get { return Audio.text; }
            set { Audio.text = value; }
        }


        public CSAudioMessage()
        {
        }

        public CSAudioMessage(Voice audio, DateTime date)
            : base("", date)
        {
            // The passed voice replaces the initial one, including the text the base constructor
            // wrote into it.
            Audio = audio;
        }

        public CSAudioMessage(Voice audio)
            : this(audio, DateTime.Now)
        {
        }

        public override void ReadFromMsgData()
        {
            base.ReadFromMsgData();
            Audio.duration = MsgData.Duration;
            Audio.islisten = MsgData.IsListen;
            Audio.text = MsgData.Text;
            Audio.vcode = MsgData.Url;
        }

        public override void WriteToMsgData()
        {
            base.WriteToMsgData();
            MsgData.Duration = Audio.duration;
            MsgData.IsListen = Audio.islisten;
            MsgData.Text = Audio.text;
            MsgData.Url = Audio.vcode;

            // Voice messages are always sent with Size 0 and an empty Md5.
            MsgData.Size = 0;
            MsgData.Md5 = "";
        }
    }

    /// <summary>
    /// 系统发送的拉票信息
    /// </summary>
    public class CSCanvassMessage : CSMessage
    {
        /// <summary>
        /// A canvass message differs from a text message only in its type, which also changes the
        /// prefix of its generated id.
        /// </summary>
        public override MessageType MessageType
        {
            get { return MessageType.CANVASS; }
        }

        public CSCanvassMessage() : base()
        { }

        public CSCanvassMessage(string msg)
            : base(msg)
        {
        }

    }

    /// <summary>
    /// Card message carrying a name, id, signature and icon; the icon travels in MsgData.Url, the
    /// same field voice messages use for their code.
    /// </summary>
    public class CSCardMessage : CSMessage
    {
        public string cardName;
        public string cardId;
        public string cardSignature;
        public string cardIcon;

        public override MessageType MessageType
        {
            get { return MessageType.CARD; }
        }

        public CSCardMessage()
        {
        }

        public CSCardMessage(DateTime date)
            : base("", date)
        {
        }

        public override void ReadFromMsgData()
        {
            base.ReadFromMsgData();
            cardName = MsgData.cardName;
            cardId = MsgData.cardId;
            cardSignature = MsgData.cardSignature;
            cardIcon = MsgData.Url;
        }

        public override void WriteToMsgData()
        {
            base.WriteToMsgData();
            MsgData.cardName = cardName;
            MsgData.cardId = cardId;
            MsgData.cardSignature = cardSignature;
            MsgData.Url = cardIcon;
        }
    }

    /// <summary>
    /// 分频道的结构体
    /// </summary>
    public struct CSChannel
    {
        public ChannelType ChannelType;
        public string ChannelId;
        public string ChannelName;

        /// <summary>
        /// Id and name default to null, and a null id makes IsNull return true.
        /// </summary>
        public CSChannel(ChannelType channelType, string channelId = null, string channelName = null)
        {
            ChannelType = channelType;
            ChannelId = channelId;
            ChannelName = channelName;
        }

        public override string ToString()
        {
            return "channelType: " + ChannelType.ToString() + " channelId: " + ChannelId + " channelName: " + ChannelName;
        }


        /// <summary>
        /// Equality uses type and id only; two channels of the same type with id "7" are equal even
        /// if their names differ.
        /// </summary>
        public static bool operator ==(CSChannel x, CSChannel y)
        {
            if (x.ChannelType == y.ChannelType && x.ChannelId == y.ChannelId)
                return true;
            return false;
        }
        public static bool operator !=(CSChannel x, CSChannel y)
        {
            return !(x == y);
        }
        /// <summary>
        /// True when the id is null or empty, including default(CSChannel) and the new CSChannel()
        /// that CSMessage.Channel starts with.
        /// </summary>
        public bool IsNull()
        {
            return string.IsNullOrEmpty(ChannelId);
        }
        public override int GetHashCode()
        {
            // The hash is built from the same two fields as equality (numeric type followed by
            // id), so equal channels hash alike.
            string tempStr = (int)ChannelType + ChannelId;
            return tempStr.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // Only a boxed CSChannel can compare equal; any other type gives false.
            if (obj.GetType() != typeof(CSChannel))
            {
                return false;
            }
            else
            {
                CSChannel other = (CSChannel)obj;
                if (ChannelType == other.ChannelType && ChannelId == other.ChannelId)
                    return true;

                return false;
            }


        }
    }

    /// <summary>
    /// Parses JSON, or takes already parsed data, and builds T by passing the JsonData to T's
    /// constructor. T needs a public constructor taking one JsonData, or Activator throws.
    /// </summary>
    public class CSTranslate<T>
    {
        public JsonData jd;
        public T t;

        public CSTranslate(string msg)
        {
            jd = JsonMapper.ToObject(msg);
            t = (T)Activator.CreateInstance(typeof(T), new object[] { jd });
        }

        public CSTranslate(JsonData jd)
        {
            this.jd = jd;
            t = (T)Activator.CreateInstance(typeof(T), new object[] { jd });
        }
    }

    public class CSTranslateData
    {
        /// <summary>
        /// 将string转为json
        /// </summary>
        public static object Translate(string json)
        {
            // Parse failures are logged and give null instead of throwing.
            try
            {
                JsonData translate = JsonMapper.ToObject(json);
                return translate;
            }
            catch (Exception e)
            {
                SystemLog.Debug("string转json失败：" + e.ToString());
            }
            return null;
        }
        /// <summary>
        /// 通过索引返回值
        /// </summary>
        public static object Index(object translateData, string valueName)
        {
            // A failing cast or indexer is logged and gives null.
            try
            {
                JsonData jd = (JsonData)translateData;
                return jd[valueName];
            }
            catch (Exception e)
            {
                SystemLog.Debug("json索引失败 " + e.ToString());
            }
            return null;
        }

        /// <summary>
        /// 添加一个
        /// </summary>
        public static void Add(object t, string tName, object jd, string valueName)
        {
            // tName names a public field on t, and valueName names the JSON key. Any exception is
            // logged, and t keeps what was already set.
            try
            {
                JsonData jsonData = (JsonData)jd;
                SetValue(t, tName, jsonData[valueName]);
            }
            catch (Exception e)
            {
                SystemLog.Debug(e);
            }
        }
        /// <summary>
        /// 添加一个
        /// </summary>
        public static void Add(object t, object jd, string sameName)
        {
            // Shortcut for the case where the field name and the JSON key are the same.
            Add(t, sameName, jd, sameName);
        }

        /// <summary>
        /// 添加多个
        /// </summary>
        public static void Add(object t, string[] tName, object jd, string[] valueName)
        {
            // Mismatched arrays set nothing.
            if (tName.Length != valueName.Length)
            {
                SystemLog.Debug("传入的参数不对应");
                return;
            }
            // Each pair is set independently; because the single Add catches its own errors, one
            // failing pair doesn't stop the rest.
            for (int i = 0; i < tName.Length; i++)
            {
                Add(t, tName[i], jd, valueName[i]);
            }
        }
        //添加类成员为数组
        public static void AddArray<U>(List<U> array, string[] valueName, object objectArray, string[] valueName2)
        {
            JsonData ja;
            try
            {
                ja = (JsonData)objectArray;
            }
            catch (Exception e)
            {
                SystemLog.Debug("传入的object不是json " + e.ToString());
                return;
            }
            // Non-array input is logged and adds nothing.
            if (!ja.IsArray)
            {
                SystemLog.Debug("传入的object不是json数组");
                return;
            }
            JsonData data = ja;
            for (int i = 0; i < data.Count; i++)
            {
                // One new U per array element, so U needs a parameterless constructor.
                U temp = Activator.CreateInstance<U>();
                for (int j = 0; j < valueName.Length; j++)
                {
                    try
                    {
                        // With valueName2, field j is read from key valueName2[j] of the element;
                        // with null, the whole element is passed to the field.
                        if (valueName2 != null)
                            SetValue(temp, valueName[j], data[i][valueName2[j]]);
                        else
                            SetValue(temp, valueName[j], data[i]);
                    }
                    catch (Exception e)
                    {
                        // A failing field is logged, the other fields are still set, and the
                        // element is still added below.
                        SystemLog.Debug(e);
                    }
                }
                array.Add(temp);
            }
        }
        //添加类成员为数组
        public static void AddArray<U>(List<U> array, string[] valueName, object objectArray)
        {
            // JSON keys are taken to be the same as the field names.
            AddArray(array, valueName, objectArray, valueName);
        }
        private static void SetValue(object obj, string fieldName, JsonData jd)
        {
            // GetField finds public fields only. An unknown name leaves tInfo null, and the
            // resulting exception is caught by the calling Add or AddArray.
            System.Reflection.FieldInfo tInfo = obj.GetType().GetField(fieldName);
            if (jd != null)
            {
                // String fields accept a JSON string or an int, so 42 is stored as "42".
                if (tInfo.FieldType == typeof(string))
                {
                    if (jd.IsString)
                        tInfo.SetValue(obj, (string) jd);
                    else
                        tInfo.SetValue(obj, ((int) jd).ToString());
                }
                else if (tInfo.FieldType == typeof(int))
                {
                    // Int fields accept a JSON int or a numeric string, so "42" becomes 42.
                    if (jd.IsInt)
                        tInfo.SetValue(obj, (int) jd);
                    else
                        tInfo.SetValue(obj, int.Parse((string) jd));
                }
                else
                {
                    // Any other field type is treated as bool from a number: "0" gives false, and
                    // 3 or "3" gives true.
                    if (jd.IsInt)
                        tInfo.SetValue(obj, IntToBool((int) jd));
                    else
                        tInfo.SetValue(obj, IntToBool(int.Parse((string) jd)));
                }
            }
            else
            {
                // A null JSON value clears the field: "" for strings, int 0 otherwise.
                if (tInfo.FieldType == typeof(string))
                    tInfo.SetValue(obj, "");
                else
                    tInfo.SetValue(obj, (int)0);
            }
        }
        private static bool IntToBool(int value)
        {
            return value == 0 ? false : true;
        }
    }

    /// <summary>
    /// 包装U3D需用的用户
    /// </summary>
    public class CSUser
    {
        /// <summary>
        /// Head image names that count as local; the first one is the default head.
        /// </summary>
        private static readonly string[] localHeadName =
        {
            "friendhead1",
            "friendhead2",
            "friendhead3",
        };

        public User _User { get; set; }

        public CSUser()
            : this("", "")
        {
            
        }

        public CSUser(string uuid, string name)
        {
            // Builds a fresh User with the given uuid and name and the default head.
            _User = new User();
            _User.UserBase = new DefaultUserData();
            _User.UserBase.Uuid = uuid;
            _User.UserBase.Name = name;
            _User.UserBase.Headimg = localHeadName[0];
        }

        public CSUser(User user)
        {
            
            _User = user;
            if(!string.IsNullOrEmpty(_User.UserBase.Headimg) && CheckLocalHead())
            {
                _User.UserBase.Headimg = _User.UserBase.Headimg.Replace("http://", "");
            }
            else
            if(string.IsNullOrEmpty(_User.UserBase.Headimg))
            {
                _User.UserBase.Headimg = localHeadName[0];
            }
            // An address that is null, blank or only spaces becomes "中国".
            if (string.IsNullOrEmpty((_User.UserBase.Addr ?? "").Trim()))
                _User.UserBase.Addr = "中国";
        }

        /// <summary>
        /// Substring match, so any head value that contains one of the names counts as local.
        /// </summary>
        public bool CheckLocalHead()
        {
            for (int i = 0; i < localHeadName.Length; i++)
            {
                if (_User.UserBase.Headimg.IndexOf(localHeadName[i]) > -1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same substring check as CheckLocalHead, for any head string.
        /// </summary>
        public static bool IsLocalHead(string headImg)
        {
            for (int i = 0; i < localHeadName.Length; i++)
            {
                if (headImg.IndexOf(localHeadName[i]) > -1)
                    return true;
            }
            return false;
        }

        public static string GetDefaultHead()
        {
            return localHeadName[0];
        }
    }
}
