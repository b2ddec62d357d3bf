/*
 * Thin wrapper over a BouncyCastle X509Certificate that exposes only the members the certificate
 * code needs, all virtual so they can be overridden. Each member forwards directly to the wrapped
 * certificate, and Verify throws when the signature does not check out under the given public key
 * rather than returning a result.
 */
using System.Numerics;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.X509;

namespace SelneTro.Communication.Security.Certificates
{
    public class BcCertificate 
    {
        private readonly X509Certificate _bcCertificate;
         
        public BcCertificate(X509Certificate bcCertificate)
        {
            _bcCertificate = bcCertificate;
        }

        public virtual X509CertificateEntry NewCertificateEntry()
        {
            return new X509CertificateEntry(_bcCertificate);
        }

        public virtual X509Name SubjectDn
        {
            get
            {
                return _bcCertificate.SubjectDN;
            }
        }

        public virtual AsymmetricKeyParameter GetPublicKey()
        {
            return _bcCertificate.GetPublicKey();
        }

        public virtual void Verify(AsymmetricKeyParameter publicKey)
        {
            _bcCertificate.Verify(publicKey);
        }

    }
}
