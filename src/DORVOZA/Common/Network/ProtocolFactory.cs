/*
 * Creates protocol instances with new T(), so subclasses only have to supply the protocol code.
 */
namespace DORVOZA.Common.Network
{
    abstract class ProtocolFactory<T> : IProtocolFactory where T : IProtocol, new()
    {
        public abstract int ID { get; }

        public IProtocol Create()
        {
            return new T();
        }
    }
}
