/*
 * Keeps a session's client id and a Hashtable of in-flight messages; both are settable, and Clear
 * resets them.
 */
using System.Collections;


namespace uPLibrary.Networking.M2Mqtt.Session
{
    public abstract class MqttSession
    {
        private string clientId;
        private Hashtable inflightMessages;
 
        public string ClientId
        {
            get { return this.clientId; }
            set { this.clientId = value; }
        }

        public Hashtable InflightMessages
        {
            get { return this.inflightMessages; }
            set { this.inflightMessages = value; }
        }

        /// <summary>
        /// Chains with a null id, so the in-flight table is still created.
        /// </summary>
        public MqttSession() : this(null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="clientId">Client id for this session</param>
        public MqttSession(string clientId)
        {
            this.ClientId = clientId;
            this.InflightMessages = new Hashtable();
        }

        /// <summary>
        /// Clear session data
        /// </summary>
        public virtual void Clear()
        {
            this.ClientId = null;
            // Empties the existing table rather than replacing it, so anyone holding
            // InflightMessages sees it cleared.
            this.InflightMessages.Clear();
        }
    }
}
