/*
 * Ties the IsGroupChatSuccess2C protocol code to its message type through the generic
 * ProtocolFactory base.
 */
using DORVOZA;

namespace DORVOZA.Common.Network
{
    internal class IsGroupChatSuccess2CFactory : ProtocolFactory<IsGroupChatSuccess2C>
    {
        public override int ID { get { return (int)ProtocolDefine.ProtocolCode.IsGroupChatSuccess2C; } }
    }
}
