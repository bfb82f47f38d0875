/*
 * Ties the ShieldChannel2C protocol code to the ShieldChannel2C type through the generic
 * ProtocolFactory base.
 */
using DORVOZA;

namespace DORVOZA.Common.Network
{
    internal class ShieldChannel2CFactory : ProtocolFactory<ShieldChannel2C>
    {
        public override int ID { get { return (int)ProtocolDefine.ProtocolCode.ShieldChannel2C; } }
    }
}
