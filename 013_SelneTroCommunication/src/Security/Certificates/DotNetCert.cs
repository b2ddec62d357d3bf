using System;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Crypto;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Security.Cryptography;

namespace SelneTro.Communication.Security.Certificates
{
    /// <summary>
    /// Adapts an X509Certificate2 and converts it to BouncyCastle on demand for serial numbers,
    /// public keys and signature checks.
    /// </summary>
    public class DotNetCert : IDotNetCert
    {
        private readonly X509Certificate2 _cert;
        /// <summary>
        /// Cached conversion, filled on first use by BcCert.
        /// </summary>
        private Org.BouncyCastle.X509.X509Certificate _bcCert;

        public DotNetCert(X509Certificate2 cert)
        {
            _cert = cert;
        }

        public virtual bool HasPrivateKey{get { return _cert.HasPrivateKey; }}

        public virtual System.Security.Cryptography.AsymmetricAlgorithm PrivateKey{get { return _cert.PrivateKey; }}

        public virtual void SetPrivateKeyAccess(IdentityReference identityReference)
        {
            // Only CAPI RSA keys are handled; CNG keys and other algorithms cause the exception
            // below.
            var rsa = MicrosoftCertificate.PrivateKey as RSACryptoServiceProvider;
            if (rsa == null)
            {
                throw new InvalidOperationException("There is no RSA private key associated with this certificate.");
            }
  
            // Create a new CspParameters structure that uses the same container name,
            // provider name, and provider type as the specified X509Certificate2.
            CspParameters parameters =
                new CspParameters(rsa.CspKeyContainerInfo.ProviderType,
                rsa.CspKeyContainerInfo.ProviderName,
                rsa.CspKeyContainerInfo.KeyContainerName);

            // Flag the CspParameters structure to use a machine key container instead of a user key container,
            // and to open the existing container instead of attempting to create a new container.
            parameters.Flags = CspProviderFlags.UseMachineKeyStore | CspProviderFlags.UseExistingKey;

            // Set the security descriptor on the new CspParameters structure. 
            // Get the security descriptor from the CspKeyContainerInfo property.
            parameters.CryptoKeySecurity = rsa.CspKeyContainerInfo.CryptoKeySecurity;

            // Set the access control rule your application needs to the CspParameters.CryptoKeySecurity.
            parameters.CryptoKeySecurity.AddAccessRule(new CryptoKeyAccessRule(identityReference,
                                                                               CryptoKeyRights.GenericRead,
                                                                               AccessControlType.Allow));

            // The RSACryptoServiceProvider is created with the new RSA key container which
            // includes the security descriptor.
            using (new RSACryptoServiceProvider(parameters));
        }

        public virtual X509ExtensionCollection Extensions{get { return _cert.Extensions; }}
        public virtual X509Certificate2 MicrosoftCertificate {get { return _cert; }}
        public virtual string Issuer { get { return _cert.Issuer; } }
        public virtual string Subject { get { return _cert.Subject; } }
        /// <summary>
        /// The serial number is read from the BouncyCastle form, so it is a decimal string rather
        /// than the hex form given by X509Certificate2.
        /// </summary>
        public virtual string SerialNumber { get { return BcCert.SerialNumber.ToString(); } }
        public virtual ICipherParameters PublicKey { get { return BcCert.GetPublicKey(); } }

        private Org.BouncyCastle.X509.X509Certificate BcCert
        {
            get
            {
                // The conversion runs only once per instance; the check-then-assign is not
                // synchronized, so concurrent first calls may each convert.
                return _bcCert ?? (_bcCert = Org.BouncyCastle.Security.DotNetUtilities.FromX509Certificate(_cert));
            }
        }

        public virtual byte[] Export(X509ContentType ct, string encryptPwd)
        {
            return _cert.Export(ct, encryptPwd);
        }

        public virtual string GetCertHashString()
        {
            return _cert.GetCertHashString();
        }

        public virtual string Thumbprint { get { return _cert.Thumbprint; } }

        public virtual BcCertificate FromX509Certificate()
        {
            return new BcCertificate(BcCert);
        }

        public virtual DateTime NotAfter { get { return _cert.NotAfter; } }
        public virtual DateTime NotBefore { get { return _cert.NotBefore; } }

        public override string ToString()
        {
            return this.ToCondensedString();
        }

        /// <summary>
        /// Gives the store the inner X509Certificate2 without exposing it to callers of
        /// DotNetStore.
        /// </summary>
        public void Invoke(Action<X509Store, X509Certificate2> action, X509Store store)
        {
            action(store, _cert);
        }
    }
}
