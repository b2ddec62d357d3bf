/*
 * Holds one certificate together with the store location and store name it belongs to, its
 * CertType and a validity flag.
 */
namespace SelneTro.Communication.Security.Certificates
{
    using System.Security.Cryptography.X509Certificates;

    public interface ICertContainer
    {
        IDotNetCert Certificate { get; }
        StoreLocation StoreLocation { get; }
        StoreName StoreName { get; }
        bool IsValid { get; }
        CertType Type { get; }

        void EmptyCache();
    }
}
