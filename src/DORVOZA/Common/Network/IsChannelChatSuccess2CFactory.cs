/*
 * Ties the IsChannelChatSuccess2C protocol code to its message type through the generic
 * ProtocolFactory base.
 */
using DORVOZA;

namespace DORVOZA.Common.Network
{
    internal class IsChannelChatSuccess2CFactory : ProtocolFactory<IsChannelChatSuccess2C>
    {
        public override int ID { get { return (int)ProtocolDefine.ProtocolCode.IsChannelChatSuccess2C; } }
    }
}
