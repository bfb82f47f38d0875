/*
 * Ties the IsChatSuccess2C protocol code to the IsChatSuccess2C type through the generic
 * ProtocolFactory base.
 */
using DORVOZA;

namespace DORVOZA.Common.Network
{
    internal class IsChatSuccess2CFactory : ProtocolFactory<IsChatSuccess2C>
    {
        public override int ID { get { return (int)ProtocolDefine.ProtocolCode.IsChatSuccess2C; } }
    }
}
