/*
 * Holds one shared instance that stores an INetworkBase implementation in Network, next to a
 * public Client_Key string.
 */
namespace DORVOZA.Common
{
    public class NetworkBase
    {
        public static readonly NetworkBase Instance = new NetworkBase();

        private INetworkBase m_network;

        public INetworkBase Network
        {
            get { return m_network; }
            set { m_network = value; }
        }

        #region Attribute

        public string Client_Key = "YOUR_CLIENT_KEY";

        #endregion
    }
}
