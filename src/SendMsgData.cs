/*
 * Outgoing chat payload addressed to the conversation partner that is current when the object is
 * built. The one-argument constructor makes a text message (type 1, "ext" = "text"), the
 * two-argument one a voice message (type 2, "ext" = the voice code); both use channel 0 and
 * serialize the extras to a JSON string.
 */
using LitJson;
using DORVOZA.Common;

public class SendMsgData
{
        public ulong pid { get; set; }

        public byte chanel { get; set; }

        public byte msgType { get; set; }

        public string content { get; set; }

        public string json { get; set; }

        public SendMsgData(string content)
    {
        pid = Singleton<ChatModel>.Instance.curTalkPid;
        chanel = 0;
        msgType = 1;
        this.content = content;
        var temp = new JsonData();
        temp["ext"] = "text";//这个字段只是方便客户端知道这是不是在播放播放音乐
        this.json = temp.ToJson();
    }

        public SendMsgData(string content, string vcode)
    {
        pid = Singleton<ChatModel>.Instance.curTalkPid;
        chanel = 0;
        msgType = 2;
        this.content = content;
        var temp = new JsonData();
        temp["ext"] = vcode;//这个字段只是方便客户端知道这是不是在播放播放音乐
        this.json = temp.ToJson();
    }
}
