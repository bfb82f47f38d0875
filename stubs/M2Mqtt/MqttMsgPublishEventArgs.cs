// Stands in for the M2Mqtt client parts that src/uPLibrary lacks: the arguments of
// MqttClient.MqttMsgPublishReceived.
using System;

namespace uPLibrary.Networking.M2Mqtt.Messages
{
    public class MqttMsgPublishEventArgs : EventArgs
    {
        public MqttMsgPublishEventArgs(byte[] message)
        {
            Message = message;
        }

        /// <summary>
        /// The payload as received.
        /// </summary>
        public byte[] Message { get; private set; }
    }
}
