/*
 * Resolves a host name or address to the DNS host name reported by the injected DNS manager,
 * builds an HTTPS address with the "/qmc/" path from that name, and lists this machine's unicast
 * addresses. GetQmcAddress calls GetFullComputerName, so a failed lookup reaches its callers as
 * the same ArgumentException.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Globalization;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Helpers
{
    public class HostHelper : IHostHelper
    {
        private readonly IDnsManager _dnsManager;

        private const string HTTPS = "https://";
        private const string QMCDESTINATION = "/qmc/";

        public HostHelper(IDnsManager dnsManager)
        {
            _dnsManager = dnsManager;
        }

        /// <summary>
        /// Each of the four caught lookup exceptions leaves result null and keeps its message, and
        /// a null result from the manager ends the same way: as one ArgumentException naming
        /// hostNameOrAddress. Other exception types pass through. The derived exceptions are caught
        /// before ArgumentException because their base type has to come last.
        /// </summary>
        public string GetFullComputerName(string hostNameOrAddress)
        {
            IPHostEntry result;
            string errMsg = string.Empty;

            try
            {
                result = _dnsManager.GetHostEntry(hostNameOrAddress);
            }
            catch (ArgumentNullException ex)
            {
                result = null;
                errMsg = ex.Message;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                result = null;
                errMsg = ex.Message;
            }
            catch (ArgumentException ex)
            {
                result = null;
                errMsg = ex.Message;
            }
            catch (SocketException ex)
            {
                result = null;
                errMsg = ex.Message;
            }

            if (result == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unable to resolve host {0}: {1}", hostNameOrAddress, errMsg), "hostNameOrAddress");
            }

            return result.HostName;
        }

        public Uri GetQmcAddress(string hostNameOrAddress)
        {
            return new Uri(string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", HTTPS, GetFullComputerName(hostNameOrAddress), QMCDESTINATION));
        }

        /// <summary>
        /// The unicast addresses of this machine's network interfaces.
        /// </summary>
        public IEnumerable<IPAddress> GetLocalIpAddresses()
        {
            // No interface is filtered out, so loopback and inactive interfaces add their
            // addresses too. The interface list is taken at the call, but each interface's
            // addresses are read only when the result is enumerated.
            return NetworkInterface.GetAllNetworkInterfaces().SelectMany(networkInterface => networkInterface.GetIPProperties().UnicastAddresses).Select(unicast => unicast.Address);
        }
    }
}
