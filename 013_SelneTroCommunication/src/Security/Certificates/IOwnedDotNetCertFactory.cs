/*
 * Creates IOwnedDotNetCert instances for a StoreLocation, either from a Bouncy Castle certificate
 * plus private key or from raw certificate bytes with a password.
 */
namespace SelneTro.Communication.Security.Certificates
{
    using System.Security.Cryptography.X509Certificates;

    using Org.BouncyCastle.Crypto;

    public interface IOwnedDotNetCertFactory
    {
        IOwnedDotNetCert Create(BcCertificate bcCert, AsymmetricKeyParameter privateKey, StoreLocation storeLocation);
        IOwnedDotNetCert Create(byte[] rawCert, StoreLocation storeLocation, string password);
    }
}
