/*
 * Wraps a certificate in two views. MicrosoftCertificate gives the .NET X509Certificate2;
 * PublicKey, as an ICipherParameters, and FromX509Certificate, which returns a BcCertificate, give
 * the Bouncy Castle side. It also exposes the key, validity dates and identity fields, and exports
 * the certificate as bytes of a chosen X509ContentType.
 */
namespace SelneTro.Communication.Security.Certificates
{
    using System;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Principal;

    using Org.BouncyCastle.Crypto;

    public interface IDotNetCert
    {
        bool HasPrivateKey { get; }
        AsymmetricAlgorithm PrivateKey { get; }
        X509ExtensionCollection Extensions { get; }
        X509Certificate2 MicrosoftCertificate { get; }
        string Issuer { get; }
        string Subject { get; }
        string SerialNumber { get; }
        ICipherParameters PublicKey { get; }
        string Thumbprint { get; }
        DateTime NotAfter { get; }
        DateTime NotBefore { get; }

        /// <summary>
        /// IdentityReference covers account forms such as NTAccount and SecurityIdentifier.
        /// </summary>
        void SetPrivateKeyAccess(IdentityReference identityReference);

        byte[] Export(X509ContentType ct, string encryptPwd);
        string GetCertHashString();
        BcCertificate FromX509Certificate();
        void Invoke(Action<X509Store, X509Certificate2> action, X509Store store);
    }
}
