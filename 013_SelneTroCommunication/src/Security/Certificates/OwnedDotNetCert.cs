/*
 * Builds an X509Certificate2 from raw bytes, a password and key storage flags, and forwards every
 * IDotNetCert member to a DotNetCert that wraps it. Unlike DotNetCert, it owns that certificate
 * and releases it on Dispose. After disposal, any object obtained from it, such as
 * MicrosoftCertificate, refers to a released certificate.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using Org.BouncyCastle.Crypto;

namespace SelneTro.Communication.Security.Certificates
{
    public sealed class OwnedDotNetCert : IOwnedDotNetCert
    {
        private readonly DotNetCert _cert;
        private readonly X509Certificate2 _innerCert;

        public OwnedDotNetCert(byte[] bs, string pwd, X509KeyStorageFlags flags)
        {
            // A wrong password or malformed bytes throw here, so no instance is created for them.
            _innerCert = new X509Certificate2(bs, pwd, flags);
            _cert = new DotNetCert(_innerCert);
        }

        public bool HasPrivateKey { get { return _cert.HasPrivateKey; } }

        public AsymmetricAlgorithm PrivateKey { get { return _cert.PrivateKey; } }

        public X509ExtensionCollection Extensions { get { return _cert.Extensions; } }

        public X509Certificate2 MicrosoftCertificate { get { return _cert.MicrosoftCertificate; } }

        public string Issuer { get { return _cert.Issuer; } }

        public string Subject { get { return _cert.Subject; } }

        public string SerialNumber { get { return _cert.SerialNumber; } }

        public ICipherParameters PublicKey { get { return _cert.PublicKey; } }

        public string Thumbprint { get { return _cert.Thumbprint; } }

        public DateTime NotAfter { get { return _cert.NotAfter; } }
        public DateTime NotBefore { get { return _cert.NotBefore; } }

        public void SetPrivateKeyAccess(IdentityReference identityReference)
        {
            _cert.SetPrivateKeyAccess(identityReference);
        }
        public byte[] Export(X509ContentType ct, string encryptPwd)
        {
            return _cert.Export(ct, encryptPwd);
        }
        public string GetCertHashString()
        {
            return _cert.GetCertHashString();
        }
        /// <summary>
        /// Each call builds a new BcCertificate, but the BouncyCastle conversion behind it is
        /// cached inside the wrapped DotNetCert.
        /// </summary>
        public BcCertificate FromX509Certificate()
        {
            return _cert.FromX509Certificate();
        }

        
        public void Invoke(Action<X509Store, X509Certificate2> action, X509Store store)
        {
            _cert.Invoke( action, store);
        }


        public void Dispose()
        {
            if (_innerCert != null) _innerCert.Dispose();
        }

    }
}
