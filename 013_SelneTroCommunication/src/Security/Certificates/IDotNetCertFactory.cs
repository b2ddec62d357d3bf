/*
 * Declares how DotNetCert instances are produced, either from a BouncyCastle certificate and
 * private key or from existing PKCS#12 bytes plus the password that protects them.
 */
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Crypto;

namespace SelneTro.Communication.Security.Certificates
{
    public interface IDotNetCertFactory
    {
        DotNetCert Create(
            BcCertificate bcCert,
            AsymmetricKeyParameter privateKey,
            StoreLocation storeLocation,
            BcCertificate optionalCaBcCert = null);

        DotNetCert Create(byte[] rawCert, StoreLocation storeLocation, string password);
    }
}
