/*
 * Holds the single certificate of one CertType, found in that type's store through an
 * ICertValidator and cached until EmptyCache is called. The store location and name are fixed at
 * construction by CertTypeExtensions, and IsValid just reports whether a certificate could be
 * loaded.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace SelneTro.Communication.Security.Certificates
{
    public class CertContainer : ICertContainer
    {
        private readonly ICertValidator _certValidator;
        private readonly CertType _certType;
        private readonly StoreLocation _storeLocation;
        private readonly StoreName _storeName;
        private DotNetCert _certificate;

        public CertContainer(CertType certType, ICertValidator certValidator)
        {
            _certType = certType;
            _certValidator = certValidator;
            _storeName = certType.GetStoreName();
            _storeLocation = certType.GetStoreLocation();
        }

        public CertType Type
        {
            get { return _certType; }
        }

        public bool IsValid
        {
            get { return Certificate != null; }
        }

        public StoreLocation StoreLocation
        {
            get { return _storeLocation; }
        }

        public StoreName StoreName
        {
            get { return _storeName; }
        }

        public IDotNetCert Certificate
        {
            // A null result is not cached, so while no valid certificate exists every read,
            // including IsValid, searches the store again.
            get { return _certificate ?? (_certificate = FindCert()); }
        }

       

        public void EmptyCache()
        {
            _certificate = null;
        }

        private DotNetCert FindCert()
        {
            IList<DotNetCert> allCerts = _certValidator.FindAllGarvovexCerts(Type);
            // Requires exactly one matching certificate that also passes IsValidQvCert; zero, two
            // or more, or one that fails validation give null.
            if (allCerts.Count != 1 || !_certValidator.IsValidQvCert(allCerts[0], Type))
            {
                return null;
            }
            return allCerts[0];
        }

        public override string ToString()
        {
            // Shows the certificate only if it is already cached, so this never triggers a store
            // search.
            return Type.ToString().ToLowerInvariant() + " certificate location " + _storeLocation.ToString() + "/" + _storeName.ToString() + (_certificate == null ? "" : " with certificate " + _certificate.ToCondensedString());
        }
    }
}
