using System.Net;
using SelneTro.Communication;

namespace SelneTro.Net.Dns
{
    /// <summary>
    /// The communication layer's DNS handler with its lookups made through <see cref="IDns"/>, so
    /// names are resolved with the DNS suffix search list and cached.
    /// </summary>
    public class CompleteDnsHandler : DnsHandler
    {
        private readonly IDns _dns;

        public CompleteDnsHandler(ILocalHostInfoPersistence localHostInfoPersistence, IDns dns) : base(localHostInfoPersistence)
        {
            _dns = dns;
        }

        public override IPHostEntry GetHostEntry(string hostname)
        {
            return _dns.GetHostEntry(hostname);
        }
    }
}
