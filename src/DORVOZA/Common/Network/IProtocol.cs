using LitJson;

namespace DORVOZA.Common.Network
{
    /// <summary>
    /// A protocol message; ID is its code, which ProtocolMgr uses to pool and build instances.
    /// </summary>
    public interface IProtocol : IMultCacheItem<int>
    {
    }

    /// <summary>
    /// A message that arrives from the server and fills itself from the "data" object.
    /// </summary>
    public interface IReceiveProtocol : IProtocol
    {
        void Read(JsonData jd);
    }

    /// <summary>
    /// A message published by MqttApi on Topic, written into the "data" object.
    /// </summary>
    public interface ISendProtocol : IProtocol
    {
        string Topic { get; }
        byte Qos_Level { get; }
        bool Retain { get; }
        void Write(JsonData jd);
    }

    public interface IProtocolFactory
    {
        int ID { get; }
        IProtocol Create();
    }
}
