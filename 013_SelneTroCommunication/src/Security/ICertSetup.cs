/*
 * Certificate setup as one interface. It exposes the root, service, client and service-cluster
 * containers, and any container by CertType through GetContainer. It also finds certificates,
 * checks whether they are correctly installed, and installs, uninstalls, unbinds and rebinds SSL
 * on ports.
 */
namespace SelneTro.Communication.Security
{
    using System.Collections.Generic;
    using System.Security.Cryptography.X509Certificates;

    using SelneTro.Communication.Security.Certificates;

    public interface ICertSetup
    {
        ICertContainer RootContainer { get; }
        ICertContainer ServiceContainer { get; }
        ICertContainer ClientContainer { get; }
        ICertContainer ServiceClusterContainer { get; }
        /// <summary>
        /// StartupService is settable; its value picks OtherService, CentralQrs or RimQrs.
        /// </summary>
        StartupService StartupService { get; set; }
        ICertContainer GetContainer(CertType certType);

        IList<DotNetCert> FindAllSenseCerts(CertType type, bool onlyValid = false);

        IDotNetCert GetSslBrowserCert(string sslBrowserCertificateThumbprint);

        bool AreCertsCorrectlyInstalled(bool ServiceClusterCertificateValidationEnabled = false);

        void InstallSSLIfNotPresent(int port);

        void InstallExternalSSLIfNotPresent(int port, IDotNetCert cert);

        void UninstallSSL(int port);
        void UpdateSecurity();
        void UnbindSslAllPorts();

        void ThrowAndLogFatalRootError(string msg);

        void RebindSslForNewDefaultServiceCert(string oldCertHash);
    }
}
