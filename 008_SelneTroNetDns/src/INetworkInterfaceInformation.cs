using System.Collections.Generic;
using System.Net;

namespace SelneTro.Net
{
    /// <summary>
    /// The network interfaces of this machine and its DNS suffix search list.
    /// </summary>
    public interface INetworkInterfaceInformation
    {
        IEnumerable<INetworkInterfaceDescription> GetAllNetworkInterfaces();
        IEnumerable<string> GetDnsSuffixSearchList();
    }

    /// <summary>
    /// One network interface: its kind, DNS servers and own addresses.
    /// </summary>
    public interface INetworkInterfaceDescription
    {
        bool IsLoopback { get; }
        IEnumerable<IPAddress> DnsAddressesIPv4 { get; }
        IEnumerable<IPAddress> DnsAddressesIPv6 { get; }
        IEnumerable<IPAddress> UnicastAddresses { get; }
    }
}
