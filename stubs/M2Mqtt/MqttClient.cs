// Stands in for the M2Mqtt client parts that src/uPLibrary lacks: MqttClient and MqttSslProtocols,
// as DORVOZA's MqttApi calls them, handing the work on to MQTTnet's client (MQTT 3.1.1).
using System;
using System.Buffers;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Formatter;
using MQTTnet.Protocol;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace uPLibrary.Networking.M2Mqtt
{
    public enum MqttSslProtocols
    {
        None
    }

    /// <summary>
    /// Blocking calls over MQTTnet's asynchronous IMqttClient. As in M2Mqtt, each Connect opens a new
    /// link, also while one is up, which then ends without ConnectionClosed. Received messages are
    /// raised on MQTTnet's receive thread; ConnectionClosed is raised on a pool thread when the
    /// current link ends after it was up, also after Disconnect, so a handler may call back into
    /// this client.
    /// </summary>
    public class MqttClient
    {
        public event EventHandler<MqttMsgPublishEventArgs> MqttMsgPublishReceived;
        public event EventHandler ConnectionClosed;

        private readonly string brokerHostName;
        private readonly int brokerPort;
        private readonly bool secure;
        private IMqttClient client;

        /// <summary>
        /// The certificates and SSL protocol choice are not used: secure only turns TLS on with
        /// the system's defaults.
        /// </summary>
        public MqttClient(string brokerHostName, int brokerPort, bool secure, X509Certificate caCert, X509Certificate clientCert, MqttSslProtocols sslProtocol)
        {
            this.brokerHostName = brokerHostName;
            this.brokerPort = brokerPort;
            this.secure = secure;
        }

        public bool IsConnected
        {
            get { return client != null && client.IsConnected; }
        }

        /// <summary>
        /// Returns the broker's CONNACK code (0 = accepted); a broker that cannot be reached
        /// throws.
        /// </summary>
        public byte Connect(string clientId, string username, string password, bool cleanSession, ushort keepAlivePeriod)
        {
            MqttClientOptionsBuilder options = new MqttClientOptionsBuilder()
                .WithTcpServer(brokerHostName, brokerPort)
                .WithProtocolVersion(MqttProtocolVersion.V311)
                .WithClientId(clientId)
                .WithCleanSession(cleanSession)
                .WithKeepAlivePeriod(TimeSpan.FromSeconds(keepAlivePeriod))
                .WithTlsOptions(tls => tls.UseTls(secure));
            if (username != null)
                options.WithCredentials(username, password);
            IMqttClient old = client;
            IMqttClient link = client = new MqttClientFactory().CreateMqttClient();
            old?.Dispose();
            link.ApplicationMessageReceivedAsync += e =>
            {
                EventHandler<MqttMsgPublishEventArgs> handler = MqttMsgPublishReceived;
                if (handler != null)
                    handler(this, new MqttMsgPublishEventArgs(e.ApplicationMessage.Payload.ToArray()));
                return Task.CompletedTask;
            };
            link.DisconnectedAsync += e =>
            {
                if (e.ClientWasConnected && link == client)
                    Task.Run(() =>
                    {
                        EventHandler handler = ConnectionClosed;
                        if (handler != null)
                            handler(this, EventArgs.Empty);
                    });
                return Task.CompletedTask;
            };
            return (byte)link.ConnectAsync(options.Build()).GetAwaiter().GetResult().ResultCode;
        }

        /// <summary>
        /// topics[i] is subscribed with qosLevels[i]; returns the packet id.
        /// </summary>
        public ushort Subscribe(string[] topics, byte[] qosLevels)
        {
            MqttClientSubscribeOptionsBuilder options = new MqttClientSubscribeOptionsBuilder();
            for (int i = 0; i < topics.Length; i++)
                options.WithTopicFilter(topics[i], (MqttQualityOfServiceLevel)qosLevels[i]);
            return client.SubscribeAsync(options.Build()).GetAwaiter().GetResult().PacketIdentifier;
        }

        /// <summary>
        /// Returns once the message is sent (QoS 0) or acknowledged (QoS 1 and 2); returns the
        /// packet id, 0 for QoS 0.
        /// </summary>
        public ushort Publish(string topic, byte[] message, byte qosLevel, bool retain)
        {
            MqttApplicationMessage msg = new MqttApplicationMessageBuilder()
                .WithTopic(topic)
                .WithPayload(message)
                .WithQualityOfServiceLevel((MqttQualityOfServiceLevel)qosLevel)
                .WithRetainFlag(retain)
                .Build();
            return client.PublishAsync(msg).GetAwaiter().GetResult().PacketIdentifier ?? 0;
        }

        public void Disconnect()
        {
            client.DisconnectAsync().GetAwaiter().GetResult();
        }
    }
}
