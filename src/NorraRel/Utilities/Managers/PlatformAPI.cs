using System.Net;
using System.Net.Sockets;

namespace NorraRel.Utilities.Managers
{
    /// <summary>
    /// Platform services. getIPv6 resolves the server host and returns its IPv6 address when it has
    /// one, else its first address; it throws when the host does not resolve.
    /// </summary>
    public static class PlatformAPI
    {
        public static string getIPv6(string serverIp, string serverPorts)
        {
            IPAddress[] ips = Dns.GetHostAddresses(serverIp);
            foreach (IPAddress ip in ips)
            {
                if (ip.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    return ip.ToString();
                }
            }
            return ips[0].ToString();
        }
    }
}
