/*
 * Holds one certificate together with its store location and store name, a default DN, an optional
 * secrets key, a validity flag and a CertType. Members exist to create root, external or ordinary
 * certificates, install one, empty the cache, and copy the container, optionally under another DN.
 */
using System.Security.Cryptography.X509Certificates;

namespace SelneTro.Common.Security.Certificates
{
    public interface ICertContainer
    {
        bool ShouldCarrySecretsKey { get; }

        DotNetCert Certificate { get; }
        string DefaultDn { get; }
        StoreLocation StoreLocation { get; }
        StoreName StoreName { get; }
        Cryptography.ISecretsKey SecretsKey { get; }

        bool IsValid { get; }
        CertType Type { get; }

        void EmptyCache();
        void InstallCert(DotNetCert cert);
        void CreateRootCertificate(string externalRootCertThumbprint);
        void CreateExternalCertificate(bool includeSecretsKey);
        void CreateCertificate(Cryptography.ISecretsKey newSecretsKeyMayBeNull, string serverHostName = null);
        ICertContainer Copy();
        ICertContainer Copy(string dn);
    }
}
