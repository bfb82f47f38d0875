/*
 * Ties the SignOutChannel2C protocol code to the SignOutChannel2C type through the generic
 * ProtocolFactory base.
 */
using DORVOZA;

namespace DORVOZA.Common.Network
{
    internal class SignOutChannel2CFactory : ProtocolFactory<SignOutChannel2C>
    {
        public override int ID { get { return (int)ProtocolDefine.ProtocolCode.SignOutChannel2C; } }
    }
}
