/*
 * Extension method returning an IPAddress's address family straight from its AddressFamily
 * property.
 */
using System.Net;
using System.Net.Sockets;

namespace uPLibrary.Networking.M2Mqtt
{
    public static class IPAddressUtility
    {
        public static AddressFamily GetAddressFamily(this IPAddress ipAddress)
        {
            return ipAddress.AddressFamily;
        }
    }
}
