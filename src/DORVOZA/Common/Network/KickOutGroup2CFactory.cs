/*
 * Ties the KickOutGroup2C protocol code to the KickOutGroup2C type through the generic
 * ProtocolFactory base.
 */
using DORVOZA;

namespace DORVOZA.Common.Network
{
    internal class KickOutGroup2CFactory : ProtocolFactory<KickOutGroup2C>
    {
        public override int ID { get { return (int)ProtocolDefine.ProtocolCode.KickOutGroup2C; } }
    }
}
