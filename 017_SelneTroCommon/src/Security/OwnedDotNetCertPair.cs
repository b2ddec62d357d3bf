/*
 * Bundles a client and a service certificate so they are passed around and released as one owned
 * unit.
 */
using SelneTro.Communication.Security.Certificates;

namespace SelneTro.Common.Security
{
    public sealed class OwnedDotNetCertPair : IOwnedDotNetCertPair
    {
        public IOwnedDotNetCert ClientCert { get; }

        public IOwnedDotNetCert ServiceCert { get; }

        public OwnedDotNetCertPair(IOwnedDotNetCert clientCert, IOwnedDotNetCert serviceCert)
        {
            ClientCert = clientCert;
            ServiceCert = serviceCert;
        }

        public void Dispose()
        {
            // The null-conditional calls let a pair that lacks either certificate still dispose
            // the other.
            ClientCert?.Dispose();
            ServiceCert?.Dispose();
        }
    }
}
