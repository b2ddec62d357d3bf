/*
 * Asks the local repository REST service whether the proxy service on the central node is running.
 * ProxyIsUp authenticates with a client certificate from the current user's store and first looks
 * up the central node's hostname. It then queries the service status filtered by that hostname and
 * the proxy service type, and compares the first record's state with the running constant. A
 * missing certificate, any exception or an empty status list gives false.
 */
using System.Collections.Specialized;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Sense.Entities;

namespace Garvovex.Burn.Common.Sense.Helpers
{
    public class SenseProxyStatusChecker
    {
        private IRestClient _restClient;

        private ICertificateManager _certificateManager;

        private ILogger _logger;

        public SenseProxyStatusChecker(IRestClient restClient, ICertificateManager certificateManager, ILogger logger)
        {
            _restClient = restClient;
            _certificateManager = certificateManager;
            _logger = logger;
        }

        public bool ProxyIsUp()
        {
            try
            {
                X509Certificate2 clientCert = _certificateManager.GetCertificateBySubjectName(StoreLocation.CurrentUser, "GarvovexClient");

                if (clientCert == null)
                {
                    return false;
                }

                var centralNodeUrl = @"https://localhost:4242/qrs/servernodeconfiguration/full";

                // The same xrfkey value goes in the header and in the query string.
                var serverGarvovexHeaders = new NameValueCollection()
                {
                    { "X-Garvovex-Xrfkey", "ichbineinberlinR" },
                    {"X-Garvovex-User","UserDirectory=INTERNAL; UserId=sa_repository"}
                };

                var centralNodeQueryParams = new NameValueCollection()
                {
                    { "xrfkey", "ichbineinberlinR" },
                    { "filter", "isCentral eq true" }
                };

                var centralNodeResponse = _restClient.GetRest<System.Collections.Generic.List<SenseServiceNodeConfig>>(centralNodeUrl, serverGarvovexHeaders, centralNodeQueryParams, clientCert);

                // With no central node, nodeName is null, and the filter below renders it as an
                // empty quoted string.
                var nodeName = centralNodeResponse.FirstOrDefault()?.Hostname;

                var proxyServiceStatusUrl = @"https://localhost:4242/qrs/servicestatus/full";

                var statusGarvovexHeaders = new NameValueCollection()
                {
                    { "X-Garvovex-Xrfkey", "ichbineinberlinR" },
                    {"X-Garvovex-User","UserDirectory=INTERNAL; UserId=sa_repository"}
                };

                var proxyStatusQueryParams = new NameValueCollection()
                {
                    { "xrfkey", "ichbineinberlinR" },
                    { "filter", $"serverNodeConfiguration.hostname eq '{nodeName}' and serviceType eq {SenseServiceTypeConstants.PROXY_SERVICE_TYPE}" }
                };

                var proxyStatusResponse = _restClient.GetRest<System.Collections.Generic.List<SenseServiceStatus>>(proxyServiceStatusUrl, statusGarvovexHeaders, proxyStatusQueryParams, clientCert);

                // A null state from an empty list compares unequal to RUNNING_SERVICE_STATE, so
                // only a first record in state 2 returns true.
                return proxyStatusResponse.FirstOrDefault()?.ServiceState == SenseServiceStatusConstants.RUNNING_SERVICE_STATE;
            }
            catch
            {
                return false;
            }
        }
    }
}
