/*
 * Builds DotNetCert objects either from a BouncyCastle certificate and private key, with an
 * optional CA certificate, or from raw bytes and a password.
 */
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Crypto;

namespace SelneTro.Common.Security.Certificates
{
    public interface IDotNetCertFactory
    {
        DotNetCert Create(BcCertificate bcCert, AsymmetricKeyParameter privateKey, StoreLocation storeLocation, BcCertificate optionalCaBcCert = null);
        DotNetCert Create(byte[] rawCert, StoreLocation storeLocation, string password);
    }
}
