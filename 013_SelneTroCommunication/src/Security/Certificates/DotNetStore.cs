/*
 * Owns one opened X509Store for its lifetime and offers search, listing, add and remove over it,
 * wrapping each X509Certificate2 it returns in a new DotNetCert.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;

namespace SelneTro.Communication.Security.Certificates
{
    public class DotNetStore : IDisposable
    {
        private readonly X509Store _store;

        public DotNetStore(StoreLocation storeLocation, StoreName storeName, OpenFlags openFlags)
        {
            _store = new X509Store(storeName, storeLocation);
            // The store is opened in the constructor, so an open failure, such as a missing store
            // with OpenExistingOnly, throws from construction.
            _store.Open(openFlags);
        }

        public virtual IList<DotNetCert> CertificatesFind(X509FindType findBy, string findValue, bool onlyValid)
        {
            var certs = _store.Certificates.Find(findBy, findValue, onlyValid);
            return Convert(certs);
        }

        public virtual IList<DotNetCert> GetAllCertificates()
        {
            return Convert(_store.Certificates);
        }

        private IList<DotNetCert> Convert(X509Certificate2Collection collection)
        {
            IList<DotNetCert> lst = new List<DotNetCert>();
            var enumerator = collection.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var x509Certificate = enumerator.Current;
                lst.Add(new DotNetCert(x509Certificate));
            }
            return lst;
        }

        public virtual void Remove(IDotNetCert cert)
        {
            // The raw X509Certificate2 is reached through the certificate's Invoke callback, so
            // any IDotNetCert implementation can supply its inner certificate.
            cert.Invoke((store, xc) => store.Remove(xc), _store);
        }

        public virtual void Add(IDotNetCert cert)
        {
            cert.Invoke((store, xc) => store.Add(xc), _store);
        }

        /// <summary>
        /// Only the store is released; with no finalizer, a call with false does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _store.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
