/*
 * Creates external, root and host certificates, each returned as an owned certificate, and
 * installs a certificate; Type reports which CertType the creator handles.
 */
namespace SelneTro.Common.Security.Certificates
{
    using SelneTro.Common.Security.Cryptography;
    using SelneTro.Communication.Security.Certificates;

    public interface ICertCreator
    {
        CertType Type { get; }

        IOwnedDotNetCert CreateExternalCertificate(bool includeSecretsKey);

        IOwnedDotNetCert CreateRootCertificate(string externalRootCertThumbprint, bool selfSignedRootBasicConstraintsCA = true);

        /// <summary>
        /// Both parameters default to null, so callers can omit the secrets key and the host name.
        /// </summary>
        IOwnedDotNetCert CreateCertificate(ISecretsKey newSecretsKeyMayBeNull = null, string hostName = null);

        IOwnedDotNetCert CreateRootCertificateWithCaExtension(IDotNetCert existingRootCert);

        void InstallCert(IDotNetCert newCert);
    }
}
