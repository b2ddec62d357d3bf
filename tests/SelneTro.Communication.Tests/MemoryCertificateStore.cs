using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using SelneTro.Communication.Security.Certificates;

namespace SelneTro.Communication.Tests
{
    /// <summary>
    /// Test double of the certificate store for the TLS tests. Mono's X509Store keeps no private
    /// keys (a certificate read back has none), so the certificates are kept here in memory, one
    /// collection per location and name.
    /// </summary>
    public class MemoryCertificateStore : DotNetStore
    {
        private static readonly ConcurrentDictionary<string, X509Certificate2Collection> _stores = new ConcurrentDictionary<string, X509Certificate2Collection>();
        private readonly X509Certificate2Collection _certificates;

        public MemoryCertificateStore(StoreLocation location, StoreName name, OpenFlags flags) : base(location, name, OpenFlags.ReadOnly)
        {
            _certificates = _stores.GetOrAdd(location + "/" + name, _ => new X509Certificate2Collection());
        }

        public override IList<DotNetCert> CertificatesFind(X509FindType findBy, string findValue, bool onlyValid)
        {
            lock (_certificates) return _certificates.Find(findBy, findValue, onlyValid).Cast<X509Certificate2>().Select(c => new DotNetCert(c)).ToList();
        }

        public override IList<DotNetCert> GetAllCertificates()
        {
            lock (_certificates) return _certificates.Cast<X509Certificate2>().Select(c => new DotNetCert(c)).ToList();
        }

        public override void Add(IDotNetCert cert)
        {
            lock (_certificates) _certificates.Add(cert.MicrosoftCertificate);
        }

        public override void Remove(IDotNetCert cert)
        {
            lock (_certificates) _certificates.Remove(cert.MicrosoftCertificate);
        }
    }
}
