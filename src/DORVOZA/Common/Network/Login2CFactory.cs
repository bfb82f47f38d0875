/*
 * Ties the Login2C protocol code to the Login2C type through the generic ProtocolFactory base.
 */
using DORVOZA;

namespace DORVOZA.Common.Network
{
    internal class Login2CFactory : ProtocolFactory<Login2C>
    {
        public override int ID { get { return (int)ProtocolDefine.ProtocolCode.Login2C; } }
    }
}
