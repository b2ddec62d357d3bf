using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace SelneTro.Net
{
    public static class IPAddressExtensions
    {
        /// <summary>
        /// The name to ask for a PTR record: "4.3.2.1.in-addr.arpa" for 1.2.3.4, and the nibbles
        /// in reverse under "ip6.arpa" for an IPv6 address.
        /// </summary>
        public static string GetReverseLookupAddress(this IPAddress address)
        {
            if (address == null)
            {
                throw new ArgumentNullException(nameof(address));
            }

            var bytes = Enumerable.Reverse(address.GetAddressBytes()).ToList();
            if (address.AddressFamily == AddressFamily.InterNetwork)
            {
                return string.Join(".", bytes.Select(b => b.ToString(CultureInfo.InvariantCulture))) + ".in-addr.arpa";
            }

            return string.Join(".", bytes.Select(b => string.Format(CultureInfo.InvariantCulture, "{0:x}.{1:x}", b & 0x0F, b >> 4))) + ".ip6.arpa";
        }
    }
}
