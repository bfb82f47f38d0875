/*
 * Declares a join-channel reply that reads only ret and msg from LitJson. Its factory's ID matches
 * code 104004, and RegisterAll registers that factory.
 */
namespace DORVOZA.Common.Network
{
    /// <summary>
    /// 加入频道
    /// </summary>
    public class JoinChannel2C : IReceiveProtocol
    {
        /// <summary>
        /// 协议ID
        /// </summary>
        public int ID => (int)ProtocolDefine.ProtocolCode.JoinChannel2C;
        /// <summary>
        /// 200表示加入成功,500表示频道id错误不存在,501表示频道id错误不存在,502加入达到上限
        /// </summary>
        public int Ret { get; private set; }
        /// <summary>
        /// 600表示加入频道相关的消息
        /// 601表示邀请某人加入频道成功
        /// </summary>
        public string Msg { get; private set; }
        public void Read(LitJson.JsonData jd)
        {
            // ret is parsed as a number by JsonUtil.ToInt, while msg keeps the JSON value's text.
            Ret = JsonUtil.ToInt(jd["ret"]);
            Msg = jd["msg"].ToString();
        }
    }

    class JoinChannel2CFactory : ProtocolFactory<JoinChannel2C>
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.JoinChannel2C;
    }
}
