/*
 * Holds one chat message for display, filled either from a server chat record plus the sender's
 * profile or from the local player's own text or voice. The defaults describe a text message
 * stamped with the current server time, already listened, with empty JSON extras. The extras are
 * kept as JsonData whose "ext" key is "text" for text messages or a voice code for voice messages.
 */
using LitJson;
using Com.Net;
using DORVOZA.Common;

public class ChatMessageData
{
        public ulong msgId { get; set; }

        public ulong pid { get; set; }

        public string name { get; set; }

        public string address { get; set; }

        public uint gender { get; set; }

        public ChatMessageType messageType { get; set; }

        public int chanel { get; set; }

        public string content { get; set; }

        public JsonData jsonData { get; set; }

        public uint sendTime { get; set; }

        public bool isListen { get; set; }

        public bool isShowTime { get; set; }

    public ChatMessageData()
    {
        msgId = 0;
        pid = 0;
        name = "";
        address = "";
        gender = 1;
        messageType = ChatMessageType.Text;
        chanel = 0;
        content = "";
        jsonData = new JsonData();
        sendTime = ServerTime.Instance.Timestamp;
        isListen = true;
        isShowTime = false;
    }

        /// <summary>
        /// Name, address and gender come from pData, not from info, so pData must be the sender's
        /// profile; chanel and isShowTime keep their earlier values.
        /// </summary>
        public void SetData(Com.Net.PChatInfo info, ChatPersonData pData, uint isNew)
    {
        msgId = info.chat_id;
        pid = info.pid;
        name = pData.name;
        address = pData.location;
        gender = pData.gender;
        messageType = (ChatMessageType)info.chat_type;
        content = info.content;
        sendTime = info.timestamp;
        // LitJson throws on invalid JSON, which would leave the fields above already overwritten.
        jsonData = JsonMapper.ToObject(info.extend_data);

        // Only voice from another player takes its listened flag from the server (1 means
        // listened); other messages keep the previous value, true by default.
        if (messageType == ChatMessageType.Voice && pid != World.pid)
        {
            isListen = info.voice_play_flag == 1;
        }
    }

        public void SetMyText(string text)
    {
        // A local message has no server id yet, so msgId is 0; sendTime keeps the constructor's
        // timestamp.
        msgId = 0;
        pid = World.pid;
        name = Singleton<PersonCenterModule>.Instance.GetRoleName();
        address = Singleton<PersonCenterModule>.Instance.myLocation;
        gender = Singleton<PersonCenterModule>.Instance.myPcData.gender;
        messageType = ChatMessageType.Text;
        chanel = 0;
        content = text;
        jsonData = new JsonData();
        jsonData["ext"] = "text";
        isListen = true;
        isShowTime = false;
    }

        public void SetMyVoice(string text, string vcode)
    {
        msgId = 0;
        pid = World.pid;
        name = Singleton<PersonCenterModule>.Instance.GetRoleName();
        address = Singleton<PersonCenterModule>.Instance.myLocation;
        gender = Singleton<PersonCenterModule>.Instance.myPcData.gender;
        messageType = ChatMessageType.Voice;
        chanel = 0;
        content = text;
        jsonData = new JsonData();
        jsonData["ext"] = vcode;
        // The player's own new voice message starts as not listened.
        isListen = false;
        isShowTime = false;
    }
}
