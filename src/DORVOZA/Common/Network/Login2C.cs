/*
 * Reads the login reply. The token and server time are taken only when the result code is 0.
 */
using DORVOZA;
using LitJson;

namespace DORVOZA.Common.Network
{
    public class Login2C : IReceiveProtocol, IMultCacheItem<int>
    {
        public int ID { get { return (int)ProtocolDefine.ProtocolCode.Login2C; } }

        public int Ret { get; private set; }

        public string Msg { get; private set; }

        public string Token { get; private set; }

        public int Servertime { get; private set; }

        public void Read(JsonData jd)
        {
            Ret = JsonUtil.ToInt(jd["ret"]);
            Msg = jd["msg"].ToString();
            // For any non-zero Ret, token and servertime are never read, so they may be missing
            // from the message. Token and Servertime then keep their earlier values, which are
            // null and 0 on a new instance.
            if (Ret == 0)
            {
                Token = jd["token"].ToString();
                Servertime = JsonUtil.ToInt(jd["servertime"]);
            }
        }
    }
}
