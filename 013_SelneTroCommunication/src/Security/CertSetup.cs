using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using SelneTro.Communication.Log;
using SelneTro.Communication.Security.Certificates;
using SelneTro.Communication.Security.Exceptions;
using SelneTro.ExtendedFramework.Extensions;

namespace SelneTro.Communication.Security
{
    public class CertSetup : ICertSetup
    {
        /// <summary>
        /// Bundle of the four containers, built in one step by the Lazy factory so callers never
        /// see a partly created set.
        /// </summary>
        private class CertContainerHolder
        {
            public CertContainerHolder(ICertContainer rootCertContainer, ICertContainer serviceCertContainer, ICertContainer clientCertContainer, ICertContainer serviceClusterCertContainer)
            {
                RootCertContainer = rootCertContainer;
                ServiceCertContainer = serviceCertContainer;
                ClientCertContainer = clientCertContainer;
                ServiceClusterCertContainer = serviceClusterCertContainer;
            }
            public ICertContainer RootCertContainer { get; private set; }
            public ICertContainer ServiceCertContainer { get; private set; }
            public ICertContainer ClientCertContainer { get; private set; }
            public ICertContainer ServiceClusterCertContainer { get; private set; }
        }

        /// <summary>
        /// Assigned once from the constructor; the factory runs on the first Value access, not at
        /// construction, so _newCC is not called until some container is needed.
        /// </summary>
        private Lazy<CertContainerHolder> _certContainers;

        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;
        /// <summary>
        /// Shared UTF-8 encoding that ConversionUtilities uses to turn extension strings into bytes
        /// and back; both directions must use it for values to round-trip.
        /// </summary>
        public static readonly Encoding Encoding = new UTF8Encoding();
        private const string SSL_IP = "0.0.0.0";
        /// <summary>
        /// Root-store size above which CheckExistingRootCerts warns; a count of exactly 300 does
        /// not warn, 301 does.
        /// </summary>
        private const int CERT_CHAIN_MAX_LENGTH = 300;
        /// <summary>
        /// Pfx export carries the private key; the Cert export in the next constant carries only
        /// the public certificate.
        /// </summary>
        public const X509ContentType COMPLETE_EXPORT = X509ContentType.Pfx;
        public const X509ContentType EXPORT_WITHOUT_PK = X509ContentType.Cert;

        /// <summary>
        /// CommandLineExecutor starts the process and waits for it inside its constructor, so
        /// invoking this factory executes the command and the returned object is not needed.
        /// </summary>
        private readonly Func<Command, string, CommandLineExecutor> _newCommandLine;

        private readonly Func<CertType, ICertContainer> _newCC;

        private readonly CertUtil _certUtil;
        private readonly ICommLog _certLog;

        /// <summary>
        /// Ports this instance has bound, each with the hash and client-auth flag used, so
        /// UnbindSslAllPorts and RebindSslForNewDefaultServiceCert can remove or replay them; a
        /// ConcurrentDictionary lets entries be removed and rewritten while it is being enumerated.
        /// </summary>
        private readonly ConcurrentDictionary<int, SslCertData> _boundSslPortsToCertHash = new ConcurrentDictionary<int, SslCertData>();

        public CertSetup(Func<CertType, ICertContainer> newCc, Func<Command, string, CommandLineExecutor> newCommandLine, CertUtil certUtil, ICommLogManager commLogManager)
        {
            _newCC = newCc;
            _certUtil = certUtil;
            _newCommandLine = newCommandLine;
            _certLog = commLogManager.GetLogger(CommLogFacility.Security, _declaringType);
            StartupService = StartupService.OtherService;

            // Only sets up the Lazy; no certificate store is read during construction.
            InitializeCertContainerHolder();
        }

        private void InitializeCertContainerHolder()
        {

            // The default Lazy mode is thread-safe, so concurrent first accesses run this factory
            // once; if _newCC throws, the exception is cached and rethrown on every later access.
            _certContainers = new Lazy<CertContainerHolder>(() =>
            {
                ICertContainer rootCertContainer = _newCC(CertType.Root);
                ICertContainer clientCertContainer = _newCC(CertType.Client);
                ICertContainer serviceCertContainer = _newCC(CertType.Service);
                ICertContainer serviceClusterCertContainer = _newCC(CertType.ServiceCluster);

                // Runs once, when containers are first requested; it catches its own exceptions,
                // so a failing store read only logs and does not stop container creation.
                CheckExistingRootCerts(rootCertContainer);

                return new CertContainerHolder(rootCertContainer, serviceCertContainer, clientCertContainer, serviceClusterCertContainer);
            });
        }

        public void CheckExistingRootCerts(ICertContainer rootCertContainer)
        {
            try
            {
                var storeLocation = rootCertContainer.StoreLocation; var storeName = rootCertContainer.StoreName;
                // Only the count of the returned list is used.
                IList<DotNetCert> currentlyFoundRootCertificates = _certUtil.DoStoreAction(storeLocation, storeName, (store, netCert) => store.GetAllCertificates(), true, null);
                if (currentlyFoundRootCertificates.Count > CERT_CHAIN_MAX_LENGTH)
                {
                    _certLog.WarnFormat("Trusted root certificates on this node is uncomfortably high: {0}", currentlyFoundRootCertificates.Count);
                    _certLog.WarnFormat("This might impede SSL communication, since Windows truncates too large ({0}+) lists of Trusted root certificates that are sent to client during SSL handshake.", CERT_CHAIN_MAX_LENGTH);
                    _certLog.WarnFormat("Please consider removing too old or otherwise invalid trusted root certificates (under {0}/{1})", storeLocation, storeName);
                }
            }
            catch (Exception e)
            {
                _certLog.Error("Didn't succeed with check if existing trusted root certificates are too many", e);
            }
        }

        /// <summary>
        /// Each container property forces the Lazy, so the first read of any of them creates all
        /// four containers and runs the root-store check.
        /// </summary>
        public ICertContainer RootContainer { get { return GetCertContainers().RootCertContainer; } }
        public ICertContainer ServiceContainer { get { return GetCertContainers().ServiceCertContainer; } }
        public ICertContainer ClientContainer { get { return GetCertContainers().ClientCertContainer; } }
        public ICertContainer ServiceClusterContainer { get { return GetCertContainers().ServiceClusterCertContainer; } }

        public ICertContainer GetContainer(CertType certType)
        {
            switch (certType)
            {
                case CertType.Service:
                    return GetCertContainers().ServiceCertContainer;
                case CertType.Client:
                    return GetCertContainers().ClientCertContainer;
                case CertType.Root:
                    return GetCertContainers().RootCertContainer;
                case CertType.ServiceCluster:
                    return GetCertContainers().ServiceClusterCertContainer;
                default:
                    // Any value outside the four handled CertTypes, such as a cast integer,
                    // throws.
                    throw new ArgumentOutOfRangeException("certType");
            }
        }



        public StartupService StartupService { get; set; }

        private CertContainerHolder GetCertContainers()
        {
            return _certContainers.Value;
        }


        public IList<DotNetCert> FindAllSenseCerts(CertType type, bool onlyValid = false)
        {
            return _certUtil.FindAllSenseCerts(type, onlyValid);
        }

        /// <summary>
        /// Returns the service container's certificate unless a thumbprint is given and a
        /// LocalMachine/My certificate with that thumbprint and a usable private key is found. An
        /// empty or whitespace thumbprint keeps the default silently; no usable match keeps it with
        /// a warning; several matches use the first.
        /// </summary>
        public IDotNetCert GetSslBrowserCert(string sslBrowserCertificateThumbprint)
        {
            var defaultCert = ServiceContainer.Certificate;
            var certForSslInBrowser = defaultCert;
            if (!string.IsNullOrWhiteSpace(sslBrowserCertificateThumbprint))
            {
                // Strips non-hex characters around a run of hex pairs, each optionally followed by
                // one whitespace character; for example " ab cd ef." becomes "ab cd ef". Input the
                // pattern cannot match as a whole, such as an odd number of hex digits, is left
                // unchanged.
                sslBrowserCertificateThumbprint = Regex.Replace(sslBrowserCertificateThumbprint, "^[^a-fA-F0-9]*(([a-fA-F0-9]{2}\\s?)+)[^a-fA-F0-9]*$", "$1");
                var list = _certUtil.FindCertsByThumbprint(StoreLocation.LocalMachine, StoreName.My, sslBrowserCertificateThumbprint, true).
                    Where(dnc =>
                    {
                        // Capi and Cng keys are accepted, Cng with a warning; NotSupported,
                        // Unknown and any other value log their specific warning where one exists,
                        // then the generic no-private-key warning, and are rejected.
                        var privateKeyType = dnc.GetPrivateKeyType();
                        switch (privateKeyType)
                        {
                            case PrivateKeyType.Capi:
                                return true;
                            case PrivateKeyType.Cng:
                                _certLog.WarnFormat("Current version of .NET cannot directly access private key for certificate {0} - probably due to key of certificate is in CNG format; certificate will be applied though.", dnc);
                                return true;
                            case PrivateKeyType.NotSupported:
                                _certLog.WarnFormat("Current version of .NET does not support the private key algorithm for certificate {0}", dnc);
                                break;
                            case PrivateKeyType.Unknown:
                                _certLog.WarnFormat("Unkown error when accessing the private key for certificate {0}", dnc);
                                break;
                        }
                        _certLog.WarnFormat("No private key found for certificate {0}", dnc);
                        return false;
                    }).ToList();
                int count = list.Count;
                if (count == 0)
                {
                    _certLog.WarnFormat("Couldn't find a valid ssl certificate with thumbprint {0}", sslBrowserCertificateThumbprint);
                    _certLog.Warn("Reverting to default Garvovex Sense SSLCertificate");
                }
                else
                {
                    // The order comes from FindCertsByThumbprint; no further ranking is done here.
                    certForSslInBrowser = list[0];
                    if (count > 1)
                    {
                        _certLog.WarnFormat("Found {0} valid certificates with thumbprint {1}; using {2} since it is the first one of these", count, sslBrowserCertificateThumbprint, certForSslInBrowser);
                    }
                }
            }
            // Reference comparison: the third-party note is added whenever the chosen object is
            // not the default service certificate object.
            _certLog.InfoFormat("Set certificate {0} as SSL certificate presented to browser{1}", certForSslInBrowser,
                (certForSslInBrowser != defaultCert) ? ", which is a 3rd party SSL certificate" : "");
            return certForSslInBrowser;
        }

        /// <summary>
        /// Always throws SafeSecureException after two fatal log lines, so code after a call to it
        /// does not run.
        /// </summary>
        public void ThrowAndLogFatalRootError(string msg)
        {
            _certLog.Fatal(msg);
            _certLog.Fatal("This means administrator has to manually delete or fix root certificate that isn't allowed to sign other certificates. This can be due to operating system update.");
            throw new SafeSecureException(msg + "; see logs");
        }

        /// <summary>
        /// In CertContainer, reading IsValid loads and caches the certificate; &amp;&amp; stops at
        /// the first invalid container, and ServiceCluster is checked only when the flag is true.
        /// </summary>
        public bool AreCertsCorrectlyInstalled(bool serviceClusterCertificateValidationEnabled = false)
        {
            return RootContainer.IsValid &&
                    ClientContainer.IsValid &&
                    ServiceContainer.IsValid &&
                    (!serviceClusterCertificateValidationEnabled || ServiceClusterContainer.IsValid);
        }

        /// <summary>
        /// External certificates are bound without client certificate negotiation, while the
        /// service certificate in the next method is bound with it.
        /// </summary>
        public void InstallExternalSSLIfNotPresent(int port, IDotNetCert cert)
        {
            InstallSslIfNotPresent(port, false, cert);
        }

        public void InstallSSLIfNotPresent(int port)
        {
            InstallSslIfNotPresent(port, true);
        }

        /// <summary>
        /// Removes the netsh binding and the tracked entry; for a port that was never bound the
        /// delete command is still issued.
        /// </summary>
        public void UninstallSSL(int port)
        {
            NetshDeleteSslGetSslUri(port);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "SelneTro.Common.Security.CommandLineExecutor")]
        private void InstallSslIfNotPresent(int port, bool useClientAuth, IDotNetCert externalSslCert = null)
        {
            // GetCertHashString must be executed BEFORE NetshDeleteSslGetSslUri as the cert loading may start the service cert autoinstall loop recursively.
            string certHashString = (externalSslCert ?? ServiceContainer.Certificate).GetCertHashString();
            // This also removes the port from _boundSslPortsToCertHash, which is why the entry is
            // written again at the end.
            string sslUri = NetshDeleteSslGetSslUri(port);
            string cmdLine = "http add sslcert ipport=" + sslUri + " certhash=" + certHashString + " appid={" + Guid.NewGuid().ToString() + "}";
            if (useClientAuth)
            {
                cmdLine += " clientcertnegotiation=enable";
            }
            _newCommandLine(Command.NETSH, cmdLine);
            // Recorded after the command is issued; because CommandLineExecutor logs errors
            // instead of throwing, the entry is stored whether or not netsh succeeded.
            _boundSslPortsToCertHash[port] = new SslCertData(certHashString, useClientAuth);
        }

        private string NetshDeleteSslGetSslUri(int port)
        {
            var sslUri = (SSL_IP + ":" + port.AsInvariant());
            _newCommandLine(Command.NETSH, "http delete sslcert ipport=" + sslUri);
            SslCertData val;
            _boundSslPortsToCertHash.TryRemove(port, out val);
            return sslUri;
        }
        /// <summary>
        /// Each call removes its own entry from the dictionary being enumerated, which
        /// ConcurrentDictionary allows.
        /// </summary>
        public void UnbindSslAllPorts()
        {
            foreach (var kv in _boundSslPortsToCertHash)
            {
                NetshDeleteSslGetSslUri(kv.Key);
            }
        }
        /// <summary>
        /// Only ports whose recorded hash equals oldCertHash are rebound, each keeping its
        /// client-auth flag; ports bound to an external certificate with another hash are left
        /// alone. The new hash comes from ServiceContainer.Certificate, so its cache must already
        /// be cleared, as UpdateSecurity does.
        /// </summary>
        public void RebindSslForNewDefaultServiceCert(string oldCertHash)
        {
            foreach (var kv in _boundSslPortsToCertHash.Where(kv => kv.Value.CertHash == oldCertHash))
            {
                InstallSslIfNotPresent(kv.Key, kv.Value.NeedClientValidation);
            }
            _certLog.InfoFormat("Rebound Ssl; bound ssl for new certificate {0} and deleted ssl bind for old certificate with hash {1}", ServiceContainer.Certificate, oldCertHash);
            
        }

        public void UpdateSecurity()
        {
            // Read before the caches are emptied; afterwards Certificate would reload and return
            // the new certificate, and no bound port would match.
            var oldCertHash = ServiceContainer.Certificate.GetCertHashString();
            
            ClientContainer.EmptyCache();
            ServiceContainer.EmptyCache();
            RootContainer.EmptyCache();
            ServiceClusterContainer.EmptyCache();
            // Must follow the EmptyCache calls so the rebind picks up the newly found service
            // certificate.
            RebindSslForNewDefaultServiceCert(oldCertHash);

        }
    }
    /// <summary>
    /// Record of one binding: the certificate hash string and whether client certificate
    /// negotiation was enabled, kept so the binding can be reproduced on rebind.
    /// </summary>
    public class SslCertData
    {
        public SslCertData(string certHash, bool needClientValidation)
        {
            NeedClientValidation = needClientValidation;
            CertHash = certHash;
        }

        public string CertHash { get; private set; }
        public bool NeedClientValidation { get; private set; }
    }
}
