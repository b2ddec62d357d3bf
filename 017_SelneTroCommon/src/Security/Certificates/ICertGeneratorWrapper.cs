/*
 * Places the setter-style calls of a BouncyCastle X.509 certificate generator behind an interface.
 * Callers set the serial number, subject and issuer names, validity window, signature algorithm,
 * public key and extensions. They then pass the signing private key to Generate, which returns the
 * finished X509Certificate.
 */
namespace SelneTro.Common.Security.Certificates
{
    using System;
    using SelneTro.Communication.Security.Certificates;
    using Org.BouncyCastle.Asn1;
    using Org.BouncyCastle.Asn1.X509;
    using Org.BouncyCastle.Crypto;
    using Org.BouncyCastle.X509;

    public interface ICertGeneratorWrapper
    {
        void AddExtension(string oid, bool critical, Asn1Encodable extensionValue);

        void AddExtension(DerObjectIdentifier oid, bool critical, Asn1Encodable extensionValue);

        void SetSerialNumber(Org.BouncyCastle.Math.BigInteger serialNo);

        void SetSubjectDn(X509Name subject);

        void SetIssuerDn(X509Name issuer);

        void SetNotAfter(DateTime date);

        void SetNotBefore(DateTime date);

        void SetSignatureAlgorithm(string signatureAlgorithm);

        void SetPublicKey(AsymmetricKeyParameter publicKey);

        X509Certificate Generate(AsymmetricKeyParameter caPrivateKey);
    }
}
