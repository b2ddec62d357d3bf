/*
 * Checks user-entered IP addresses, CIDR ranges and listen address lists. Each check returns an
 * empty string when the input is acceptable, and otherwise a localized error text fetched by key
 * from the resource handler. Address checks combine a hand-written IPv4 parser, IPAddress.TryParse
 * for IPv6 and a hostname pattern. Range checks add a prefix-length limit for each address family.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Validators
{
    public class IpAddressValidator : IIpAddressValidator
    {
        private IResourceHandler _resourceHandler;

        public IpAddressValidator(IResourceHandler resourceHandler)
        {
            _resourceHandler = resourceHandler;
        }

        /// <summary>
        /// Accepts an address of either family, and returns the same error text whatever part of
        /// the input is wrong.
        /// </summary>
        public string ValidateAgainstInvalidIp(string ipAddress)
        {
            if (!Ipv4FormatIsValid(ipAddress) &&
                !Ipv6FormatIsValid(ipAddress))
            {
                return _resourceHandler.GetStringResource("IP_VALIDATION_ERROR_INVALID_IP_FORMAT");
            }
            return string.Empty;
        }

        public string ValidateAgainstInvalidIpRange(string ipRange)
        {
            var ranges = ipRange.Split(new[] { ',' },
                StringSplitOptions.RemoveEmptyEntries);
            foreach (string range in ranges)
            {
                var validationResult = ValidateIpRange(range.Trim());
                if (!String.IsNullOrEmpty(validationResult))
                {
                    return validationResult;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Accepts "*" or an empty string outright. Otherwise every comma-separated, trimmed entry
        /// must be "::", "*", an IPv4 or IPv6 address, or a hostname. An empty entry, as from a
        /// trailing comma, matches none of these and fails the whole list.
        /// </summary>
        public string ValidateAgainstInvalidListenAddresses(string listenAddresses)
        {
            if (listenAddresses.Equals("*"))
            {
                return string.Empty;
            }
            if (String.IsNullOrEmpty(listenAddresses))
            {
                return string.Empty;
            }

            List<string> addresses = listenAddresses.Split(',').Select(x => x.Trim()).ToList();
            bool hasWrongAddress =
                addresses.Any(
                    address => !address.Equals("::") && 
                               !address.Equals("*") &&
                               !Ipv4FormatIsValid(address) &&
                               !Ipv6FormatIsValid(address) &&
                               !HostnameFormatIsValid(address));
            if (hasWrongAddress)
            {
                return _resourceHandler.GetStringResource("IP_VALIDATION_ERROR_INVALID_LISTEN_ADDRESSES");
            }
            return String.Empty;
        }

        /// <summary>
        /// Requires exactly four dot-separated parts with no whitespace. The explicit whitespace
        /// test is there because Convert.ToInt32 would otherwise accept padded text such as " 1".
        /// </summary>
        public bool Ipv4FormatIsValid(string ipAddress)
        {
            string[] components = ipAddress.Split('.');

            if (components.Length != 4)
            {
                return false;
            }

            if (components.Any(x => x.Any(Char.IsWhiteSpace)))
            {
                return false;
            }

            try
            {
                int? invalidIpPart = components.Select(x => Convert.ToInt32(x)).FirstOrDefault(y => (y < 0 || y > 255));
                return invalidIpPart == 0;
            }
            catch
            {
                return false;
            }
        }

        public bool Ipv6FormatIsValid(string ipAddress)
        {
            // Any dot is refused first, so mixed forms such as IPv4-mapped addresses fail even
            // though TryParse would read them. The family check then rejects strings that TryParse
            // reads as IPv4, such as "1".
            if (ipAddress.Contains("."))
            {
                return false;
            }
            IPAddress address = null;
            return IPAddress.TryParse(ipAddress, out address) &&
                   address.AddressFamily == AddressFamily.InterNetworkV6;
        }

        private bool HostnameFormatIsValid(string hostname)
        {
            // Matches dot-separated labels of letters and digits, with hyphens allowed only inside
            // a label. Single-character labels match, and an empty string does not.
            var regex = new Regex("^(([a-zA-Z0-9]|[a-zA-Z0-9][a-zA-Z0-9\\-]*[a-zA-Z0-9])\\.)*([A-Za-z0-9]|[A-Za-z0-9][A-Za-z0-9\\-]*[A-Za-z0-9])$");
            return regex.Match(hostname).Success;
        }

        /// <summary>
        /// Allows an IPv4 prefix length from 0 to 32. Whitespace is refused before parsing, for the
        /// same reason as in the address check, and non-numeric or empty text makes Convert throw,
        /// which returns false.
        /// </summary>
        private bool ValidateIpv4Mask(string maskString)
        {
            try
            {
                if (maskString.Any(Char.IsWhiteSpace))
                {
                    return false;
                }
                int maskValue = Convert.ToInt32(maskString);
                return maskValue >= 0 && maskValue <= 32;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Allows an IPv6 prefix length from 0 to 128, checked the same way as the IPv4 mask.
        /// </summary>
        private bool ValidateIpv6Mask(string maskString)
        {
            try
            {
                if (maskString.Any(Char.IsWhiteSpace))
                {
                    return false;
                }
                int maskValue = Convert.ToInt32(maskString);
                return maskValue >= 0 && maskValue <= 128;
            }
            catch
            {
                return false;
            }
        }

        private string ValidateIpRange(string ipRange)
        {
            var ipRangeComponents = ipRange.Split('/');
            if (ipRangeComponents.Length != 2)
            {
                return _resourceHandler.GetStringResource("IP_VALIDATION_ERROR_INVALID_IP_RANGE_FORMAT");
            }

            if (Ipv4FormatIsValid(ipRangeComponents[0]) && ValidateIpv4Mask(ipRangeComponents[1]))
            {
                return string.Empty;
            }

            if (Ipv6FormatIsValid(ipRangeComponents[0]) && ValidateIpv6Mask(ipRangeComponents[1]))
            {
                return string.Empty;
            }

            return _resourceHandler.GetStringResource("IP_VALIDATION_ERROR_INVALID_IP_RANGE_FORMAT");
        }
    }
}
