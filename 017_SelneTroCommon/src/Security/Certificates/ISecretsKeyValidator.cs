/*
 * Checks whether a certificate carries the expected secrets key, and extracts an ISecretsKey from
 * a KeyContainer.
 */
namespace SelneTro.Common.Security.Certificates
{
    using SelneTro.Common.Security.Cryptography;
    using SelneTro.Communication.Security.Certificates;

    public interface ISecretsKeyValidator
    {
        bool HasCorrectSecretsKey(IDotNetCert cert);

        ISecretsKey ExtractKeyFrom(KeyContainer keyContainer);
    }
}
