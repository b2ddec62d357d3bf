using System.IO;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;

namespace SelneTro.Common.Security.Certificates
{
    /// <summary>
    /// This is just a wrapper around BouncyCastle's Pkcs12Store. It still does pretty much the same, but in completely virtual classes, so we can replace
    /// the functionality for unit testing purposes etc.
    /// </summary>
    public class Pkcs12StoreWrapper
    {
        /// <summary>
        /// All members are virtual so tests can replace the store's behaviour.
        /// </summary>
        private readonly Pkcs12Store _store;

        public Pkcs12StoreWrapper()
        {
            _store = new Pkcs12Store();
        }

        public virtual void SetCertificateEntry(string alias, X509CertificateEntry certEntry)
        {
            _store.SetCertificateEntry(alias, certEntry);
        }

        public virtual void SetKeyEntry(string alias, AsymmetricKeyEntry keyEntry, X509CertificateEntry[] chain)
        {
            _store.SetKeyEntry(alias, keyEntry, chain);
        }

        /// <summary>
        /// Writes the PKCS#12 structure, encrypted with password, into stream.
        /// </summary>
        public virtual void Save(MemoryStream stream, char[] password, SecureRandom random)
        {
            _store.Save(stream, password, random);
        }
    }
}
