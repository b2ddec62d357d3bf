/*
 * Sets up and installs the node's certificate set (root, service, client and service-cluster) and
 * exposes the secrets key carried by the service certificate. SetupCA builds a local CA: it
 * recreates the root when it is invalid or forced, then regenerates whichever of the other three
 * are invalid. Those certificates come from creators made by the injected factory, and they reuse
 * a secrets key found in existing service certificates when one is available.
 * GenerateSecurityCertificates produces certificates for other machines in bulk: it creates one
 * client and one service certificate per machine name in parallel and pairs them.
 * InstallCertPackage takes the opposite path and checks a received root, service, client and
 * cluster set against that root before installing any of it. After installing, private-key access
 * goes to the service user group whenever the privileges object returns a group SID.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Principal;
using System.Threading.Tasks;
using SelneTro.Common.Security.Cryptography;
using SelneTro.Communication.Security.Certificates;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.Common.Security.Privileges;
using SelneTro.Common.Security.Certificates;
using SelneTro.Communication.Security;
using SelneTro.Communication.Security.Exceptions;
using SelneTro.Logging;

namespace SelneTro.Common.Security
{
  public class SecuritySetup : ISecuritySetup
    {
        /// <summary>
        /// The certificate type that carries the secrets key. SecretsCert reads the container of
        /// this type, and ExtractSecretsKey searches existing certificates of this type for a
        /// reusable key.
        /// </summary>
        public const CertType SECRETS_KEY_CERT_TYPE = CertType.Service;
        /// <summary>
        /// Resolved once by reflection when the class is first used, and passed to the log manager
        /// so log entries are attributed to this class.
        /// </summary>
        private static readonly Type _declaringType = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType;
        private readonly IQSLog _certLog;
        /// <summary>
        /// Factory that wraps raw package data into a CertPackage; WrapCertData is its only caller.
        /// </summary>
        private readonly Func<CertPackage.Data, CertPackage> _newCertPackage;
        /// <summary>
        /// Factory for certificate creators, taking a certificate type and an optional default DN.
        /// GenerateSecurityCertificates passes the machine name as the DN for service certificates
        /// and null for every other type.
        /// </summary>
        private readonly Func<CertType, string, ICertCreator> _newCertCreator;
        private readonly OwnedDotNetCertPairFactory _ownedDotNetCertPairFactory;
        private readonly IDnsHandler _dnsHandler;
        private readonly ICertValidator _certValidator;
        private readonly ISecretsKeyValidator _secretsKeyValidator;
        private readonly ICertSetup _certSetup;
        private readonly IHostFileInitializer _hostFileInitializer;
        private readonly ISystemPrivileges _systemPrivileges;

        public event EventHandler<EventArgs> KeyFoundInOldCarrier;

        public event EventHandler<EventArgs> KeyNotFoundInOldCarrier;

        /// <summary>
        /// Only stores the injected collaborators and obtains a logger for the security facility;
        /// no certificate work happens until a method is called.
        /// </summary>
        public SecuritySetup(IQSLogManager logManager, Func<CertPackage.Data, CertPackage> newCertPackage, Func<CertType, string, ICertCreator> newCertCreator, OwnedDotNetCertPairFactory ownedDotNetCertPairFactory, IDnsHandler dnsHandler, ICertValidator certValidator, ISecretsKeyValidator secretsKeyValidator, ICertSetup certSetup, IHostFileInitializer hostFileInitializer, ISystemPrivileges systemPrivileges)
        {
            _dnsHandler = dnsHandler;
            _certValidator = certValidator;
            _secretsKeyValidator = secretsKeyValidator;
            _certSetup = certSetup;
            _hostFileInitializer = hostFileInitializer;
            _systemPrivileges = systemPrivileges;
            _newCertPackage = newCertPackage;
            _newCertCreator = newCertCreator;
            _ownedDotNetCertPairFactory = ownedDotNetCertPairFactory;
            _certLog = logManager.GetLogger(Facility.Security, _declaringType);
        }

        private ISecretsKey _secretsKey;
        /// <summary>
        /// Computed lazily from the service certificate on first access and then cached in
        /// _secretsKey. Later changes to the service certificate do not change the value this
        /// instance returns.
        /// </summary>
        public ISecretsKey SecretsCryptoKey => _secretsKey ?? (_secretsKey = _secretsKeyValidator.ExtractKeyFrom(new KeyContainer(SecretsCert)));

        public IDotNetCert SecretsCert => _certSetup.GetContainer(SECRETS_KEY_CERT_TYPE).Certificate;

        /// <summary>
        /// Ends with all four certificates in place. Each certificate is kept when valid, unless
        /// forceNewSetup is set, in which case all of them are regenerated.
        /// </summary>
        public void SetupCA(string externalRootCertThumbprint = null, ICipherAlgorithm secretsAlgorithm = null, bool forceNewSetup = false, bool selfSignedRootBasicConstraintsCA = true)
        {
            var dnsMachineName = _dnsHandler.FindDnsMachineForLocalhost();
            var thisNode_root = _certSetup.RootContainer;
            // The root is handled first because the client, service and cluster certificates
            // created below depend on it.
            if (!thisNode_root.IsValid || forceNewSetup)
            {
                var rootCreator = GetCreator(CertType.Root);
                var root = rootCreator.CreateRootCertificate(externalRootCertThumbprint, selfSignedRootBasicConstraintsCA);
                rootCreator.InstallCert(root);
                // Clears the root container's cache so the following SetPrivateKeyAccess call
                // reads the root that was just installed.
                thisNode_root.EmptyCache();
            }
            if (_systemPrivileges.GetServiceUserGroupSid() != null)
            {
                thisNode_root.Certificate.SetPrivateKeyAccess(_systemPrivileges.GetServiceUserGroupSid());
                _certLog.Info(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Set root certificate private key access to {0} group", "Garvovex Sense Service Users"));
            }

            var thisNode_service = _certSetup.ServiceContainer;

            var thisNode_client = _certSetup.ClientContainer;

            var thisNode_serviceCluster = _certSetup.ServiceClusterContainer;

            // Each flag is computed before any certificate is installed, so installing one type
            // cannot affect the decision for another.
            var replaceClientCert = !thisNode_client.IsValid || forceNewSetup;
            var replaceServiceCert = !thisNode_service.IsValid || forceNewSetup;
            var replaceServiceClusterCert = !thisNode_serviceCluster.IsValid || forceNewSetup;

            if (replaceClientCert || replaceServiceCert || replaceServiceClusterCert)
            {
                // Returns an existing secrets key when secretsAlgorithm is null and a carrier is
                // found; otherwise it creates a new one. It also raises KeyFoundInOldCarrier or
                // KeyNotFoundInOldCarrier.
                var cipherAlgorithmForKeyExtractingFromCerts = ExtractSecretsKey(secretsAlgorithm);
                // Always generates both a client and a service certificate for the local DNS name,
                // even when only one of them is installed below.
                var allCerts = GenerateNewSecuritySetup(new Collection<string> { dnsMachineName }, cipherAlgorithmForKeyExtractingFromCerts);

                if (replaceClientCert)
                {
                    var client = GetCreator(CertType.Client);
                    client.InstallCert(allCerts[dnsMachineName].ClientCert);
                }

                if (replaceServiceCert)
                {
                    var service = GetCreator(CertType.Service);
                    service.InstallCert(allCerts[dnsMachineName].ServiceCert);
                }

                if (replaceServiceClusterCert)
                {
                    var serviceCluster = GetCreator(CertType.ServiceCluster);
                    // The cluster certificate is created with no secrets key and no machine name,
                    // separately from the client/service pair.
                    var installServiceCluster = serviceCluster.CreateCertificate();
                    serviceCluster.InstallCert(installServiceCluster);
                }

                // Validity is read again after installing, so a certificate the root could not
                // properly issue shows up here.
                var thisNode_client_isValid = thisNode_client.IsValid;
                var thisNode_service_isValid = thisNode_service.IsValid;
                var thisNode_serviceCluster_isValid = thisNode_serviceCluster.IsValid;
                if (!thisNode_client_isValid || !thisNode_service_isValid || !thisNode_serviceCluster_isValid)
                {
                    // The message names the invalid types. For example, if client and service are
                    // invalid and cluster is valid, it reads "Newly created client and service
                    // certificate not valid; ...".
                    _certSetup.ThrowAndLogFatalRootError(
                        "Newly created" + (thisNode_client_isValid ? "" : " client") 
                        + (thisNode_serviceCluster_isValid ? "" : " serviceCluster") 
                        + (thisNode_service_isValid ? "" : (thisNode_client_isValid ? "" : " and") + " service") 
                        + " certificate not valid; root certificate can't sign new certificates");
                }
            }
            if (_systemPrivileges.GetServiceUserGroupSid() != null)
            {
                thisNode_service.Certificate.SetPrivateKeyAccess(_systemPrivileges.GetServiceUserGroupSid());
                thisNode_serviceCluster.Certificate.SetPrivateKeyAccess(_systemPrivileges.GetServiceUserGroupSid());

                _certLog.Info(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Set service  and serviceCluster certificate private key access to {0} group", "Garvovex Sense Service Users"));
            }

            _certLog.Info("CA is setup");
        }

        /// <summary>
        /// Checks only the root and service containers, which must be valid and hold private keys;
        /// client and service-cluster certificates are not considered.
        /// </summary>
        public bool IsCACorrectlySetup()
        {
            return _certSetup.RootContainer.IsValid
                   && _certSetup.RootContainer.Certificate.HasPrivateKey
                   && _certSetup.ServiceContainer.IsValid
                   && _certSetup.ServiceContainer.Certificate.HasPrivateKey;
        }

        public void InstallClientCertificate(IDotNetCert cert)
        {
            var client = GetCreator(CertType.Client);
            client.InstallCert(cert);
        }

        public void InstallServiceClusterCertificate()
        {
            var serviceCluster = GetCreator(CertType.ServiceCluster);
            var installServiceCluster = serviceCluster.CreateCertificate();
            serviceCluster.InstallCert(installServiceCluster);
        }

        /// <summary>
        /// When secretsAlgorithm is given, no search takes place and a fresh key is always built
        /// from it. Without one, a key found in an existing certificate is preferred, and the
        /// fallback is AES in SIC mode with no padding and a 256-bit size.
        /// </summary>
        private ISecretsKey ExtractSecretsKey(ICipherAlgorithm secretsAlgorithm)
        {
            ISecretsKey result = null;
            if (secretsAlgorithm == null)
            {
                // Declared outside the try block so the catch can name the certificate that
                // failed.
                DotNetCert certForSecretsKey = null;
                try
                {
                    // Several certificates may carry a valid key; the first in the order returned
                    // by FindAllGarvovexCerts is used.
                    var certsWithSecretsKey = _certValidator.FindAllGarvovexCerts(SECRETS_KEY_CERT_TYPE).Where(_secretsKeyValidator.HasCorrectSecretsKey).ToList();
                    var cnt = certsWithSecretsKey.Count;

                    _certLog.InfoFormat("Found {0} certificates that carry valid secrets key", cnt);

                    certForSecretsKey = certsWithSecretsKey.FirstOrDefault();
                    if (cnt > 0) _certLog.InfoFormat("Chose {0} as wildcard certificate that contains valid secrets key", certForSecretsKey);

                    result = certForSecretsKey == null ? null : _secretsKeyValidator.ExtractKeyFrom(new KeyContainer(certForSecretsKey));
                    if (result != null)
                    {
                        _certLog.InfoFormat("Fetched SecretsKey from existing garvovex certificate {0}", certForSecretsKey);
                    }
                }
                catch (Exception exc)
                {
                    _certLog.Error("When trying to extract SecretsKey from " + (certForSecretsKey == null ? "certificate" : certForSecretsKey.ToString()) + ": ", exc);
                }
            }

            if (result == null)
            {
                OnKeyNotFoundInOldCarrier();
                result = _secretsKeyValidator.ExtractKeyFrom(new KeyContainer(secretsAlgorithm ?? new CipherAlgorithm(CipherName.AES, CipherMode.SIC, CipherPadding.None, 256)));
            }
            else
            {
                OnKeyFoundInOldCarrier();
            }

            return result;
        }

        /// <summary>
        /// Replaces the default service (SSL) certificate with one issued for newHostName and moves
        /// the SSL binding to it. Throws SafeSecureException unless the root is valid and its
        /// private key is accessible.
        /// </summary>
        public void GenerateAndInstallServerCertificateForHost(string newHostName, bool dontGenerateIfSameHostName = false)
        {
            if (!_certSetup.RootContainer.IsValid || !_certSetup.RootContainer.Certificate.HasAccessToPrivateKey())
                throw new SafeSecureException(@"<GenerateAndInstallServerCertificateForHost> can only be called on a node where the root certificate is valid and has access to its private key");
            
            var serviceContainer = _certSetup.ServiceContainer;
            // The comparison is case-insensitive and uses the subject minus its first three
            // characters, so "HOST1" matches a subject "CN=host1".
            if (dontGenerateIfSameHostName
                && newHostName.Equals(GetHostName(serviceContainer.Certificate), StringComparison.OrdinalIgnoreCase))
            {
                _certLog.Info("Same hostname. Skipped generation of new ssl certificate " + serviceContainer.Certificate);
                return;
            }
            // The old certificate's hash is captured before installing, so
            // RebindSslForNewDefaultServiceCert can locate the binding it must replace.
            var oldCert = serviceContainer.Certificate.GetCertHashString();

            var rc = GetCreator(CertType.Service);
            // The new service certificate carries the current SecretsCryptoKey, which keeps the
            // secrets key unchanged across host renames.
            rc.InstallCert(rc.CreateCertificate(SecretsCryptoKey, newHostName));
            _certSetup.RebindSslForNewDefaultServiceCert(oldCert);
            _certLog.InfoFormat("Created, installed and bound new ssl certificate {0}", serviceContainer.Certificate);
        }

        /// <summary>
        /// Dictionary with machineName as the key , and the certificates as value
        /// </summary>
        public IDictionary<string, IOwnedDotNetCertPair> GenerateExternalCertificates(ICollection<string> allMachineNames, bool includeSecretsKey)
        {
            // Each pair holds a client certificate and a service certificate whose creator
            // received the machine name as its DN.
            return GenerateSecurityCertificates(allMachineNames, cc => cc.CreateExternalCertificate(includeSecretsKey));
        }

        public IOwnedDotNetCert GenerateRootCertificateWithCaExtension()
        {
            // Passes the current root certificate to the creator, which builds a root certificate
            // with a CA extension from it.
            return GetCreator(CertType.Root).CreateRootCertificateWithCaExtension(_certSetup.RootContainer.Certificate);
        }

        public IDictionary<string, IOwnedDotNetCertPair> GenerateNewSecuritySetup(ICollection<string> allMachineNames) 
        {
            return GenerateNewSecuritySetup(allMachineNames, SecretsCryptoKey);
        }
        private IDictionary<string, IOwnedDotNetCertPair> GenerateNewSecuritySetup(ICollection<string> allMachineNames, ISecretsKey newSecretsKeyMayBeNull)
        {
            // Only certificate types for which ShouldCarrySecretsKey holds receive the key; all
            // others get null. The key itself may be null too.
            return GenerateSecurityCertificates(allMachineNames, cc => cc.CreateCertificate(cc.Type.ShouldCarrySecretsKey() ? newSecretsKeyMayBeNull : null));
        }

        private IDictionary<string, IOwnedDotNetCertPair> GenerateSecurityCertificates(ICollection<string> allMachineNames, Func<ICertCreator, IOwnedDotNetCert> createCertificateAction)
        {
            // Pre-filled with null for each (machine, type) key. TryAdd ignores repeated machine
            // names at this stage.
            var allCertCreators = new ConcurrentDictionary<Tuple<string, CertType>, IOwnedDotNetCert>();
            foreach (var machineName in allMachineNames)
            {
                allCertCreators.TryAdd(Tuple.Create(machineName, CertType.Client), null);
                allCertCreators.TryAdd(Tuple.Create(machineName, CertType.Service), null);
            }

            // Certificates are created concurrently; each task writes only its own key. With names
            // {"a","b"}, four certificates are created and two pairs returned.
            Parallel.ForEach(allCertCreators.Keys, machineNameAndType =>
            {
                var certType = machineNameAndType.Item2;
                var machineName = machineNameAndType.Item1;
                var cert = createCertificateAction(GetCreator(certType, certType == CertType.Service ? machineName : null));
                allCertCreators[machineNameAndType] = cert;
            });

            var allCertPairs = new Dictionary<string, IOwnedDotNetCertPair>();
            // A machine name that appears twice in allMachineNames makes Dictionary.Add throw
            // ArgumentException on its second occurrence.
            foreach (var machineName in allMachineNames)
            {
                var client = allCertCreators[Tuple.Create(machineName, CertType.Client)];
                var service = allCertCreators[Tuple.Create(machineName, CertType.Service)];
                allCertPairs.Add(machineName, _ownedDotNetCertPairFactory(client, service));
            }

            return allCertPairs;
        }

        public CertPackage WrapCertData(CertPackage.Data certPackageData)
        {
            return _newCertPackage(certPackageData);
        }

        public void InstallCertPackage(CertPackage certPackage)
        {
            // The host file entry is written before installing certificates, and it is marked as
            // an SSL host.
            SetHostFile(GetHostName(certPackage.ServiceCert));
            InstallSecurity(certPackage.RootPublicCert, certPackage.ServiceCert, certPackage.ClientCert, certPackage.ServiceClusterCert);
        }

        private void SetHostFile(string hostname)
        {
            const bool isSslHost = true;
            _hostFileInitializer.SetHostName(hostname, isSslHost);
        }

        private static string GetHostName(IDotNetCert serviceCert)
        {
            // Drops the first three characters of the subject, so "CN=node7" yields "node7". A
            // subject shorter than three characters throws ArgumentOutOfRangeException.
            return serviceCert.Subject.Substring(3);
        }

        private void InstallSecurity(IDotNetCert root, IDotNetCert service, IDotNetCert client, IDotNetCert serviceCluster)
        {
            try
            {
                // All four certificates are checked before any is installed, so a bad package
                // leaves the store untouched. The root is checked with a null signer; the others
                // are checked against the root.
                CheckCert(null, root, CertType.Root);
                CheckCert(root, service, CertType.Service);
                CheckCert(root, client, CertType.Client);
                CheckCert(root, serviceCluster, CertType.ServiceCluster);

                var rootCreator = GetCreator(CertType.Root);
                rootCreator.InstallCert(root);

                var serviceCreator = GetCreator(CertType.Service);
                serviceCreator.InstallCert(service);

                var clientCreator = GetCreator(CertType.Client);
                clientCreator.InstallCert(client);

                var serviceClusterCreator = GetCreator(CertType.ServiceCluster);
                serviceClusterCreator.InstallCert(serviceCluster);

                if (_systemPrivileges.GetServiceUserGroupSid() != null)
                {
                    // Caches are cleared so the containers return the certificates just installed
                    // before access rights are changed.
                    _certSetup.ServiceContainer.EmptyCache();
                    _certSetup.ServiceClusterContainer.EmptyCache();
                    _certSetup.ServiceContainer.Certificate.SetPrivateKeyAccess(_systemPrivileges.GetServiceUserGroupSid());
                    _certSetup.ServiceClusterContainer.Certificate.SetPrivateKeyAccess(_systemPrivileges.GetServiceUserGroupSid());

                    _certLog.Info(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Set service and serviceCluster certificate private key access to {0} group", "Garvovex Sense Service Users"));

                    // The root's key access is set only if the package's root includes a private
                    // key; a public-only root is installed without it.
                    if (root.HasPrivateKey)
                    {
                        _certSetup.RootContainer.EmptyCache();
                        _certSetup.RootContainer.Certificate.SetPrivateKeyAccess(_systemPrivileges.GetServiceUserGroupSid());

                        _certLog.Info(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Set root certificate private key access to {0} group", "Garvovex Sense Service Users"));
                    }
                }
                _certLog.Info("Certificates installed completely");
            }
            catch (Exception ex)
            {
                _certLog.Warn("When installing certificates: " + ex);
                // The exception is logged as a warning and rethrown with its original stack trace.
                throw;
            }
        }

        private void CheckCert(IDotNetCert signingCert, IDotNetCert cert, CertType type)
        {
            // A missing certificate and an invalid one both raise ArgumentException, differing
            // only in message.
            if (cert == null)
            {
                _certLog.Warn("Certificate of type " + type + " was <null>!");
                throw new ArgumentException("Certificate of type " + type + " was not found!");
            }
            if (!_certValidator.IsValidQvCert(signingCert, cert, type))
            {
                _certLog.Warn("Certificate of type " + type + " was not valid!");
                throw new ArgumentException("Certificate of type " + type + " was not valid!");
            }
        }

        private ICertCreator GetCreator(CertType ofType, string defaultDn = null)
        {
            // A new creator is built on every call; nothing is cached between calls.
            return _newCertCreator(ofType, defaultDn);
        }

        private void OnKeyFoundInOldCarrier()
        {
            // Raised through SafeInvoke with empty EventArgs; subscribers learn only that an
            // existing key was reused.
            KeyFoundInOldCarrier.SafeInvoke(this, new EventArgs());
        }

        private void OnKeyNotFoundInOldCarrier()
        {
            KeyNotFoundInOldCarrier.SafeInvoke(this, new EventArgs());
        }
       
    }
}
