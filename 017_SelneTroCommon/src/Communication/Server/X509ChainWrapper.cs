using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace SelneTro.Common.Communication.Server
{
    public class X509ChainWrapper : IX509ChainWrapper
    {
        private readonly X509Chain _chain = new X509Chain();

        public X509ChainPolicy ChainPolicy => _chain.ChainPolicy;

        public X509ChainStatus[] ChainStatus => _chain.ChainStatus;

        public void Build(X509Certificate2 certificate) => _chain.Build(certificate);

        /// <summary>True when the built chain holds the certificate (matched by thumbprint).</summary>
        public bool Contains(X509Certificate2 certificate)
        {
            // Matched by thumbprint, so an equal certificate from another source also counts.
            return _chain.ChainElements.Cast<X509ChainElement>().Any(element => element.Certificate.Thumbprint == certificate.Thumbprint);
        }

        /// <summary>
        /// Reset clears the chain's built state and certificates.
        /// </summary>
        public void Dispose() => _chain.Reset();
    }
}
