/*
 * Reads a channel id and a state value from a LitJson object. This message has no result or text
 * fields.
 */
using DORVOZA;
using LitJson;

namespace DORVOZA.Common.Network
{
    public class ShieldChannel2C : IReceiveProtocol, IMultCacheItem<int>
    {
        public int ID { get { return (int)ProtocolDefine.ProtocolCode.ShieldChannel2C; } }

        public string ChannelId { get; private set; }

        public StateType State { get; private set; }

        public void Read(JsonData jd)
        {
            ChannelId = jd["channelid"].ToString();
            // The integer is cast straight to StateType. C# accepts any int in this cast, so a
            // number with no named member still ends up in State.
            State = (StateType)JsonUtil.ToInt(jd["state"]);
        }
    }
}
