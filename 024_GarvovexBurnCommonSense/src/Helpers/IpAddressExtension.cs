using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Garvovex.Burn.Common.Sense.Helpers
{
    /// <summary>
    /// Extension methods that are applicable for <see cref="IPAddress"/>
    /// </summary>
    public static class IpAddressExtension
    {
        /// <summary>
        /// Gets the reverse lookup address.
        /// </summary>
        /// <returns>An IPv4 or IPv6 address that can be used for DNS reverse lookup address</returns>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="ipAddress" /> is null</exception>
        public static string GetReverseLookupAddress(this IPAddress ipAddress)
        {
            if (ipAddress == null)
            {
                throw new ArgumentNullException("ipAddress");
            }

            var builder = new StringBuilder();
            var addressBytes = ipAddress.GetAddressBytes();

            if (ipAddress.AddressFamily == AddressFamily.InterNetwork)
            {
                for (int i = addressBytes.Length - 1; i >= 0; i--)
                {
                    builder.Append(addressBytes[i]);
                    builder.Append(".");
                }

                builder.Append("in-addr.arpa"); // ipv4 request
            }
            else
            {
                // Each IPv6 byte becomes two hex digits with the low nibble first, walking from
                // the last byte. For example, a last byte of 0x1f starts the result with "f.1.".
                for (int i = addressBytes.Length - 1; i >= 0; i--)
                {
                    string addressPart = addressBytes[i].ToString("x2", CultureInfo.InvariantCulture);
                    builder.Append(addressPart[1]);
                    builder.Append(".");
                    builder.Append(addressPart[0]);
                    builder.Append(".");
                }

                builder.Append("ip6.arpa");
            }

            return builder.ToString();
        }
    }
}
