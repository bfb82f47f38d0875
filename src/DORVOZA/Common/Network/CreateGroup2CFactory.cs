/*
 * Ties the CreateGroup2C protocol code to the CreateGroup2C type through the generic
 * ProtocolFactory base.
 */
using DORVOZA;

namespace DORVOZA.Common.Network
{
    internal class CreateGroup2CFactory : ProtocolFactory<CreateGroup2C>
    {
        public override int ID { get { return (int)ProtocolDefine.ProtocolCode.CreateGroup2C; } }
    }
}
