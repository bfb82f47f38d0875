// Stands in for the M2Mqtt client parts that src/uPLibrary lacks: the code carried by
// MqttClientException.
namespace uPLibrary.Networking.M2Mqtt.Exceptions
{
    /// <summary>
    /// No code is named by the code in src, and the MQTTnet-based MqttClient throws MQTTnet's own
    /// exceptions, so no member is needed.
    /// </summary>
    public enum MqttClientErrorCode
    {
    }
}
