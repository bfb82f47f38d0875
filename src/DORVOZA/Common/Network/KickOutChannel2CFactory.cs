/*
 * Ties the KickOutChannel2C protocol code to the KickOutChannel2C type through the generic
 * ProtocolFactory base.
 */
using DORVOZA;

namespace DORVOZA.Common.Network
{
    internal class KickOutChannel2CFactory : ProtocolFactory<KickOutChannel2C>
    {
        public override int ID { get { return (int)ProtocolDefine.ProtocolCode.KickOutChannel2C; } }
    }
}
