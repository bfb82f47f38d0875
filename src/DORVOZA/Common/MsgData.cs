/*
 * Keeps the fields of one message in static properties shared across the program, and converts
 * them to and from LitJson data with the same keys MessageData uses. Write chooses the content and
 * attach layout from _MsgType, and Read fills the statics back from a JsonData. Only the fields
 * for the parsed type are updated, so the other statics keep their earlier values.
 */
using LitJson;

namespace DORVOZA.Common
{
    public static class MsgData
    {

        public static ChatType _ChatType { get; set; }
        public static SingleType _SingleType { get; set; }
        public static GroupType _GroupType { get; set; }
        public static ChannelType _ChannelType { get; set; }
        public static long TimeStamp { get; set; }
        public static string MsgId { get; set; }
        /// <summary>
        /// Read-only from outside, and changed only through SetSTime or Read.
        /// </summary>
        public static int STime { get; private set; }
        public static MessageType _MsgType { get; set; }
        public static string FromName { get; set; }
        public static string FromId { get; set; }
        public static string ToName { get; set; }
        public static string ToId { get; set; }
        public static string Content { get; set; }
        public static string Url { get; set; }
        public static int Size { get; set; }
        public static string Md5 { get; set; }
        public static int Width { get; set; }
        public static int Height { get; set; }
        public static int Duration { get; set; }
        public static bool IsListen { get; set; }
        public static string Text { get; set; }
        public static bool IsHorn { get; set; }

        //名片
        public static string cardName { get; set; }
        public static string cardId { get; set; }
        public static string cardSignature { get; set; }

        public static void SetSTime(int serverTime)
        {
            STime = serverTime;
        }

        /// <summary>
        /// TEXT and CANVASS write plain content with no attach, CARD writes a card attach, and
        /// every other type writes a media attach.
        /// </summary>
        public static void Write(JsonData jd)
        {
            jd["time"] = TimeStamp;
            jd["msgid"] = MsgId;
            jd["stime"] = STime;
            jd["status"] = 1;
            jd["dir"] = 1;
            jd["msgtype"] = (int)_MsgType;
            jd["fromname"] = FromName;
            jd["fromid"] = FromId;
            jd["toname"] = ToName;
            jd["toid"] = ToId;

            if (_MsgType == MessageType.TEXT) {
                jd["content"] = Content;

            } else if (_MsgType == MessageType.CANVASS)
            {
                jd["content"] = Content;

            }
            else if (_MsgType == MessageType.CARD)
            {
                // The card icon reuses the shared Url property, so Url must hold the icon link
                // before Write is called.
                jd["content"] = "[名片]";

                var attach = new JsonData();
                jd["attach"] = attach;
                attach["icon"] = Url;
                attach["name"] = cardName;
                attach["id"] = cardId;
                attach["signature"] = cardSignature;
            }
            else {
                // Types other than TEXT, CANVASS, CARD, IMAGE and VOICE get only the shared attach
                // keys below, and no "content" key.
                var attach = new JsonData();
                jd["attach"] = attach;
                if (_MsgType == MessageType.IMAGE)
                {
                    jd["content"] = "[图片]";
                    attach["w"] = Width;
                    attach["h"] = Height;
                }
                else if (_MsgType == MessageType.VOICE)
                {
                    jd["content"] = "[语音]";
                    attach["duration"] = Duration;
                    attach["islisten"] = IsListen;
                    attach["text"] = Text;
                }
                // Written for both image and voice, after the type-specific fields.
                attach["status"] = 1;
                attach["url"] = Url;
                attach["size"] = Size;
                attach["md5"] = Md5;
            }
            if (_ChatType == ChatType.SINGLE)
            {
                jd["subtype"] = (int)_SingleType;
            }
            else if (_ChatType == ChatType.GROUP)
            {
                jd["subtype"] = (int)_GroupType;
            }
            else
            {
                // Every chat type that is not SINGLE or GROUP is written as a channel, along with
                // IsHorn.
                jd["subtype"] = (int)_ChannelType;
                jd["isHorn"] = IsHorn;
            }
            jd["chattype"] = (int)_ChatType;

        }

        /// <summary>
        /// Header keys are read without a presence check. "attach" is only parsed for VOICE, IMAGE
        /// and CARD, and is then assumed to be present.
        /// </summary>
        public static void Read(JsonData jd)
        {
            TimeStamp = JsonUtil.ToInt64(jd["time"]);
            MsgId = jd["msgid"].ToString();
            STime = JsonUtil.ToInt(jd["stime"]);
            _MsgType = (MessageType)JsonUtil.ToInt(jd["msgtype"]);
            FromName = jd["fromname"].ToString();
            FromId = jd["fromid"].ToString();
            ToName = jd["toname"].ToString();
            ToId = jd["toid"].ToString();
            Content = jd["content"].ToString();

            // For any other message type, the media and card statics keep whatever an earlier Read
            // or caller set.
            if (_MsgType == MessageType.VOICE || _MsgType == MessageType.IMAGE)
            {
                JsonData attach = jd["attach"];
                if (_MsgType == MessageType.IMAGE)
                {
                    Width = JsonUtil.ToInt(attach["w"]);
                    Height = JsonUtil.ToInt(attach["h"]);
                }
                else
                {
                    Duration = JsonUtil.ToInt(attach["duration"]);
                    IsListen = JsonUtil.ToBoolean(attach["islisten"]);
                    // Keeps the raw text only for voice; a JSON null leaves Text null.
                    Text = attach["text"] == null ? null : attach["text"].ToString();
                }
                Url = attach["url"].ToString();
                Size = JsonUtil.ToInt(attach["size"]);
                Md5 = attach["md5"].ToString();
            }
            else if (_MsgType == MessageType.CARD)
            { //名片
                JsonData attach = jd["attach"];
                // The card's icon goes into Url, the same property a media link uses.
                Url = attach["icon"].ToString();
                cardName = attach["name"].ToString();
                cardId = attach["id"].ToString();
                cardSignature = attach["signature"].ToString();
            }

            // Parsed after the attach handling. An unknown chat type leaves the subtype statics
            // and IsHorn unchanged.
            _ChatType = (ChatType)JsonUtil.ToInt(jd["chattype"]);
            if (_ChatType == ChatType.SINGLE)
            {
                _SingleType = (SingleType)JsonUtil.ToInt(jd["subtype"]);
            }
            else if (_ChatType == ChatType.GROUP)
            {
                _GroupType = (GroupType)JsonUtil.ToInt(jd["subtype"]);
            }
            else if (_ChatType == ChatType.CHANNEL)
            {
                _ChannelType = (ChannelType)JsonUtil.ToInt(jd["subtype"]);
                IsHorn = JsonUtil.ToBoolean(JsonUtil.Get(jd, "isHorn", false));
            }
            else
            {
                SystemLog.DebugError("No Such SubType");
            }
        }
    }
}
