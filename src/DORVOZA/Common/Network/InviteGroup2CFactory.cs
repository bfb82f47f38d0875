/*
 * Ties the InviteGroup2C protocol code to the InviteGroup2C type through the generic
 * ProtocolFactory base.
 */
using DORVOZA;

namespace DORVOZA.Common.Network
{
    internal class InviteGroup2CFactory : ProtocolFactory<InviteGroup2C>
    {
        public override int ID { get { return (int)ProtocolDefine.ProtocolCode.InviteGroup2C; } }
    }
}
