using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace SelneTro.Net
{
    /// <summary>
    /// Reads the interfaces that are up from the operating system.
    /// </summary>
    public class NetworkInterfaceInformation : INetworkInterfaceInformation
    {
        /// <summary>
        /// Only interfaces that are up. ToList takes the list once, so later enumerations see the
        /// same snapshot.
        /// </summary>
        public IEnumerable<INetworkInterfaceDescription> GetAllNetworkInterfaces()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(networkInterface => networkInterface.OperationalStatus == OperationalStatus.Up)
                .Select(networkInterface => new NetworkInterfaceDescription(networkInterface))
                .ToList();
        }

        /// <summary>
        /// The machine's domain first, then the DNS suffix of each interface, without duplicates.
        /// </summary>
        public IEnumerable<string> GetDnsSuffixSearchList()
        {
            // The machine's domain goes in first so it leads the list.
            var suffixes = new List<string> { IPGlobalProperties.GetIPGlobalProperties().DomainName };
            // Unlike GetAllNetworkInterfaces, this takes suffixes from every interface, including
            // those that are down.
            suffixes.AddRange(NetworkInterface.GetAllNetworkInterfaces().Select(networkInterface => networkInterface.GetIPProperties().DnsSuffix));
            // Blank suffixes and "(none)" are dropped. Dots are trimmed at both ends, so "a.b."
            // and "a.b" count as one suffix, compared without regard to case.
            return suffixes.Where(suffix => !string.IsNullOrWhiteSpace(suffix) && suffix != "(none)")
                .Select(suffix => suffix.Trim('.'))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// The values are copied when built, so a description keeps what the interface showed at
        /// that moment.
        /// </summary>
        private class NetworkInterfaceDescription : INetworkInterfaceDescription
        {
            public NetworkInterfaceDescription(NetworkInterface networkInterface)
            {
                var properties = networkInterface.GetIPProperties();
                IsLoopback = networkInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback;
                // DnsAddresses is read once and split by family; addresses of any other family are
                // dropped.
                var dnsAddresses = properties.DnsAddresses.ToList();
                DnsAddressesIPv4 = dnsAddresses.Where(address => address.AddressFamily == AddressFamily.InterNetwork).ToList();
                DnsAddressesIPv6 = dnsAddresses.Where(address => address.AddressFamily == AddressFamily.InterNetworkV6).ToList();
                UnicastAddresses = properties.UnicastAddresses.Select(information => information.Address).ToList();
            }

            public bool IsLoopback { get; }
            public IEnumerable<IPAddress> DnsAddressesIPv4 { get; }
            public IEnumerable<IPAddress> DnsAddressesIPv6 { get; }
            public IEnumerable<IPAddress> UnicastAddresses { get; }
        }
    }
}
