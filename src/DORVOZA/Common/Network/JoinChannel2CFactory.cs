/*
 * Ties the JoinChannel2C protocol code to the JoinChannel2C type through the generic
 * ProtocolFactory base.
 */
using DORVOZA;

namespace DORVOZA.Common.Network
{
    internal class JoinChannel2CFactory : ProtocolFactory<JoinChannel2C>
    {
        public override int ID { get { return (int)ProtocolDefine.ProtocolCode.JoinChannel2C; } }
    }
}
