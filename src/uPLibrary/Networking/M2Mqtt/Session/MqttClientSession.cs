/*
 * Client-side session that only passes its client id to MqttSession.
 */
namespace uPLibrary.Networking.M2Mqtt.Session
{
    public class MqttClientSession : MqttSession
    {
        public MqttClientSession(string clientId)
            : base(clientId)
        { }
    }
}
