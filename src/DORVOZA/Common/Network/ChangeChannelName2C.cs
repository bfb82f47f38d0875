/*
 * Holds a server notice about a channel rename. Read copies six fields out of a LitJson object:
 * the result code, the message, the sender's uuid and nickname, the channel id and the new name.
 * The paired factory carries the same ChangeChannelName2C code that ProtocolDefine.RegisterAll
 * registers.
 */
namespace DORVOZA.Common.Network
{
    /// <summary>
    /// 收到修改频道名的通知
    /// </summary>
    public class ChangeChannelName2C : IReceiveProtocol
    {
        /// <summary>
        /// 协议ID
        /// </summary>
        public int ID => (int)ProtocolDefine.ProtocolCode.ChangeChannelName2C;
        /// <summary>
        /// 200表示改群名成功
        /// 404表示没有权限
        /// 400表示异常
        /// </summary>
        public int Ret { get; private set; }
        /// <summary>
        /// 500群名改变相关的信息
        /// </summary>
        public string Msg { get; private set; }
        /// <summary>
        /// 发起修改群名的人的uuid
        /// </summary>
        public string FromUuid { get; private set; }
        /// <summary>
        /// 发起修改群名的人的游戏内昵称
        /// </summary>
        public string FromName { get; private set; }
        /// <summary>
        /// 频道的ID
        /// </summary>
        public string ChannelId { get; private set; }
        /// <summary>
        /// 频道的新的名字
        /// </summary>
        public string ChannelName { get; private set; }

        public void Read(LitJson.JsonData jd)
        {
            // ret goes through JsonUtil.ToInt, and the other five keys are taken as text with
            // ToString, so each string property holds whatever the JSON value prints as.
            Ret = JsonUtil.ToInt(jd["ret"]);
            Msg = jd["msg"].ToString();
            FromUuid = jd["fromuid"].ToString();
            FromName = jd["fromname"].ToString();
            ChannelId = jd["channelid"].ToString();
            ChannelName = jd["channelname"].ToString();
        }

    }

    class ChangeChannelName2CFactory : ProtocolFactory<ChangeChannelName2C>
    {
        /// <summary>
        /// This must stay equal to the protocol's own ID, 104006, which the enum in ProtocolDefine
        /// assigns to ChangeChannelName2C.
        /// </summary>
        public override int ID => (int)ProtocolDefine.ProtocolCode.ChangeChannelName2C;
    }
}
