/*
 * Sets up the certificate authority and the secrets key. It configures and checks the CA, and
 * generates certificate pairs for collections of machine names. It also creates and installs host,
 * client and cluster certificates, wraps and installs CertPackage data, and exposes the secrets
 * key and its certificate. Two events report whether a key was found in an old carrier.
 */
namespace SelneTro.Common.Security
{
    using System;
    using System.Collections.Generic;
    using SelneTro.Communication.Security.Certificates;
    using SelneTro.Common.Security.Certificates;
    using SelneTro.Common.Security.Cryptography;

    public interface ISecuritySetup
    {
        event EventHandler<EventArgs> KeyFoundInOldCarrier;

        event EventHandler<EventArgs> KeyNotFoundInOldCarrier;

        ISecretsKey SecretsCryptoKey { get; }

        IDotNetCert SecretsCert { get; }

        CertPackage WrapCertData(CertPackage.Data certPackageData);

        void InstallCertPackage(CertPackage certPackage);

        IDictionary<string, IOwnedDotNetCertPair> GenerateNewSecuritySetup(ICollection<string> machineNames);

        IDictionary<string, IOwnedDotNetCertPair> GenerateExternalCertificates(
            ICollection<string> allMachineNames,
            bool includeSecretsKey);

        void GenerateAndInstallServerCertificateForHost(string newHostName, bool dontGenerateIfSameHostName = false);

        /// <summary>
        /// All four parameters are optional: the thumbprint and the algorithm default to null,
        /// forceNewSetup to false and selfSignedRootBasicConstraintsCA to true.
        /// </summary>
        void SetupCA(string externalRootCertThumbprint = null, ICipherAlgorithm secretsAlgorithm = null, bool forceNewSetup = false, bool selfSignedRootBasicConstraintsCA = true);

        bool IsCACorrectlySetup();

        void InstallClientCertificate(IDotNetCert cert);

        void InstallServiceClusterCertificate();

        IOwnedDotNetCert GenerateRootCertificateWithCaExtension();
    }

    /// <summary>
    /// Builds an IOwnedDotNetCertPair from a client and a service certificate, in the same order as
    /// that interface's two properties.
    /// </summary>
    public delegate IOwnedDotNetCertPair OwnedDotNetCertPairFactory(IOwnedDotNetCert clientCert, IOwnedDotNetCert serviceCert);
}
