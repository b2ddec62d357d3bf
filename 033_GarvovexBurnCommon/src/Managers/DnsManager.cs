/*
 * Wraps Dns.GetHostEntry behind IDnsManager so name resolution is reached through an interface.
 */
using System.Net;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Managers
{
    public class DnsManager : IDnsManager
    {
        public IPHostEntry GetHostEntry(string hostNameOrAddress)
        {
            return Dns.GetHostEntry(hostNameOrAddress);
        }
    }
}
