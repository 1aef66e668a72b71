/*
 * Reports the local machine's IPv4 address, host name and network card address, querying DNS or
 * the network cards afresh on each read instead of caching.
 */
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace CommonFuns
{
    /// <summary>The machine the code runs on.</summary>
    public class DefaultNetTracer : INetTracer
    {
        public IPAddress IPAddress
        {
            get
            {
                // Takes the first IPv4 address in the order DNS returns them and skips IPv6 ones.
                foreach (IPAddress address in Dns.GetHostAddresses(Dns.GetHostName()))
                {
                    if (address.AddressFamily == AddressFamily.InterNetwork)
                        return address;
                }
                return IPAddress.Loopback;
            }
        }

        public string HostName
        {
            get { return Dns.GetHostName(); }
        }

        /// <summary>The address of the first working network card other than loopback; empty when there is none.</summary>
        public string HostMac
        {
            get
            {
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // An up tunnel or virtual card also counts; its hex digits come back without
                    // separators.
                    if (nic.NetworkInterfaceType != NetworkInterfaceType.Loopback && nic.OperationalStatus == OperationalStatus.Up)
                        return nic.GetPhysicalAddress().ToString();
                }
                return string.Empty;
            }
        }
    }
}
