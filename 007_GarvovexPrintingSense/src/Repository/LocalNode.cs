/*
 * Builds the local repository, proxy and broker addresses as HTTPS URIs on the host name that the
 * DNS handler resolves for this machine, each with a fixed port.
 */
namespace Garvovex.Printing.Sense.Repository 
{
    using System;
    using SelneTro.Communication.Security.Certificates;

    public class LocalNode : ILocalNode 
    {
        public LocalNode(IDnsHandler dnsHandler)
        {
            const int RepositoryPort = 4242;
            const int ProxyPort = 443;
            const int BrokerPort = 4900;

            var localhostDns = dnsHandler.FindDnsMachineForLocalhost();
            string uriScheme = Uri.UriSchemeHttps;

            this.LocalRepository = new UriBuilder(uriScheme, localhostDns, RepositoryPort).Uri;
            this.LocalProxy = new UriBuilder(uriScheme, localhostDns, ProxyPort).Uri;
            this.LocalBroker = new UriBuilder(uriScheme, localhostDns, BrokerPort).Uri;
        }

        public Uri LocalProxy { get; private set; }

        public Uri LocalRepository { get; private set; }

        public Uri LocalBroker { get; private set; }
    } 
}
