/*
 * An exception that carries an MqttClientErrorCode in a settable ErrorCode property. It is built
 * without passing a message to Exception.
 */
using System;

namespace uPLibrary.Networking.M2Mqtt.Exceptions
{
    public class MqttClientException : Exception
    {
        private MqttClientErrorCode errorCode;

        public MqttClientException(MqttClientErrorCode errorCode)
        {
            this.errorCode = errorCode;
        }

        public MqttClientErrorCode ErrorCode {
            get { return this.errorCode;}
            set { this.errorCode = value;}
        }
    }
}
