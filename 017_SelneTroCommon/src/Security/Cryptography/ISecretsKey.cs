/*
 * A crypto key that can also be attached to a certificate under generation, given that
 * certificate's generator wrapper and public key.
 */
namespace SelneTro.Common.Security.Cryptography
{
    using SelneTro.Common.Security.Certificates;
    using Org.BouncyCastle.Crypto;

    public interface ISecretsKey : ICryptoKey
    {
        void AttachToCertificate(ICertGeneratorWrapper certGenerator, ICipherParameters publicKey);
    }
}
