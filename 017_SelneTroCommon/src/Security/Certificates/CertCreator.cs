/*
 * Builds, signs and installs X.509 certificates for one CertType with BouncyCastle, and wraps each
 * result as an owned .NET certificate. The public Create methods check the type and secrets-key
 * rules, then call MakeCertificate. MakeCertificate generates a fresh RSA key pair, chooses the
 * signer, fills the generator and adds the common extensions. A root is either self-signed or
 * signed by an external certificate found by thumbprint, while every other type is signed with the
 * private key of the root container's certificate, so the root has to exist first. InstallCert
 * removes earlier certificates of the type, or hands a root conflict to the setup's fatal-error
 * path, before it stores the new one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Prng;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;
using SelneTro.Common.Security.Cryptography;
using SelneTro.Communication.Security;
using SelneTro.Communication.Security.Certificates;
using SelneTro.Communication.Security.Exceptions;
using SelneTro.Logging;
using DotNetUtilities = Org.BouncyCastle.Security.DotNetUtilities;

namespace SelneTro.Common.Security.Certificates
{
    public class CertCreator : ICertCreator
    {
        /// <summary>
        /// Decides the store location and name, the default subject name, the signer and whether a
        /// secrets key is attached.
        /// </summary>
        private readonly CertType _certType;
        /// <summary>
        /// Called once per certificate, so each generation starts from its own generator and keeps
        /// no extensions from an earlier one.
        /// </summary>
        private readonly Func<ICertGeneratorWrapper> _newGenerator;
        private readonly ICryptoSupport _cryptoSupport;
        private readonly IOwnedDotNetCertFactory _certFactory;
        private readonly ICertSetup _certSetup;
        private readonly ISecuritySetup _securitySetup;
        private readonly ICertValidator _certValidator;
        private readonly CertUtil _certUtil;
        private readonly IQSLog _log;
        /// <summary>
        /// Used only by InstallCert, to import service certificates through an external certificate
        /// utility.
        /// </summary>
        private readonly Func<Command, string, CommandLineExecutor> _newCmdExec;
        private readonly ISecureRandomUtil _randomUtil;
        private readonly IDnsHandler _dnsHandler;
        /// <summary>
        /// Holds a bare name without "CN="; MakeCertificate adds that prefix, and a self-signed
        /// root also reuses it as its issuer.
        /// </summary>
        private readonly string _wantedSubjectDn;
        /// <summary>
        /// Appended to the local DNS name for the root's default name, so a machine named "node1"
        /// gives a root named "node1-CA".
        /// </summary>
        internal const string ROOT_DN_SUFFIX = "-CA";
        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;

        public CertCreator(CertType certType, string wantedSubjectDn,
                           ICertSetup certSetup, ISecuritySetup securitySetup,
                           ICertValidator certValidator, IQSLogManager logManager,
                           CertUtil certUtil, IOwnedDotNetCertFactory certFactory,
                           ICryptoSupport cryptoSupport, ISecureRandomUtil randomUtil,
                           IDnsHandler dnsHandler,
                           Func<ICertGeneratorWrapper> newGenerator,
                           Func<Command, string, CommandLineExecutor> newCmdExec)
        {
            _certType = certType;
            _certSetup = certSetup;
            _securitySetup = securitySetup;
            _certValidator = certValidator;
            _certUtil = certUtil;
            _certFactory = certFactory;
            _cryptoSupport = cryptoSupport;
            _newGenerator = newGenerator;
            _randomUtil = randomUtil;
            _dnsHandler = dnsHandler;
            _newCmdExec = newCmdExec;
            // The logger is named after this class through _declaringType.
            _log = logManager.GetLogger(Facility.Security, _declaringType);
            // GetDefaultSubjectDn reads the Type property, so _certType must be assigned before
            // this line. For Service and Root the DNS lookup runs here, so a missing host file
            // makes the constructor throw.
            _wantedSubjectDn = wantedSubjectDn ?? GetDefaultSubjectDn(Type);
        }

        public string SubjectDn { get { return _wantedSubjectDn; } }
        public CertType Type { get { return _certType; } }

        public IOwnedDotNetCert CreateExternalCertificate(bool includeSecretsKey)
        {
            CheckIsNotRoot("CreateExternalCertificate");
            // The key and the flag come from the same condition, so MakeCertificate only calls
            // AttachToCertificate when a key was supplied. For example, a Service with
            // includeSecretsKey false gets a null key and a false flag, and a Client never gets a
            // key.
            var includeKey = ShouldCarrySecretsKey && includeSecretsKey ? SecretsKey : null;
            return MakeCertificate(null, includeKey, ShouldCarrySecretsKey && includeSecretsKey, _wantedSubjectDn);
        }

        public IOwnedDotNetCert CreateRootCertificate(string externalRootCertThumbprint, bool selfSignedRootBasicConstraintsCA = true)
        {
            if (Type != CertType.Root)
                throw new SafeSecureException("Not allowed to call method CreateRootCertificate on any other CertContainer than ROOT");
            // No key is passed, and a Root never carries one because only Service types do, so
            // nothing is attached.
            return MakeCertificate(externalRootCertThumbprint, null, ShouldCarrySecretsKey, _wantedSubjectDn, selfSignedRootBasicConstraintsCA);
        }
        /// <summary>
        /// Re-issues an existing root with the same subject, issuer, key, validity and serial, and
        /// adds the CA basic constraint. It signs the result with the root's own private key, which
        /// has to be an RSACryptoServiceProvider or the cast throws. This method does not check
        /// Type.
        /// </summary>
        public IOwnedDotNetCert CreateRootCertificateWithCaExtension(IDotNetCert existingRootCert)
        {
            var signerKeyPair = DotNetUtilities.GetRsaKeyPair((RSACryptoServiceProvider)existingRootCert.PrivateKey);
            var certGen = _newGenerator();
            certGen.SetIssuerDn(new X509Name(existingRootCert.Issuer));
            certGen.SetPublicKey((AsymmetricKeyParameter)existingRootCert.PublicKey);
            certGen.SetSubjectDn(new X509Name(existingRootCert.Subject));
            certGen.SetNotBefore(existingRootCert.NotBefore.ToUniversalTime());
            certGen.SetNotAfter(existingRootCert.NotAfter.ToUniversalTime());
            certGen.SetSerialNumber(new BigInteger(existingRootCert.SerialNumber));
            certGen.SetSignatureAlgorithm(_cryptoSupport.SignatureAlgorithm);

            // The authority key identifier is built from the certificate's own public key because
            // the certificate signs itself.
            AddCommonExtensions(certGen, (AsymmetricKeyParameter)existingRootCert.PublicKey,
                               new AuthorityKeyIdentifier(SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo((AsymmetricKeyParameter)existingRootCert.PublicKey)));
            AddBasicConstraintsCA(certGen);

            var cert = new BcCertificate(certGen.Generate(signerKeyPair.Private));
            // The store location is always LocalMachine here, whereas MakeCertificate uses the
            // location that belongs to the type.
            return _certFactory.Create(cert, signerKeyPair.Private, StoreLocation.LocalMachine);
        }

        public IOwnedDotNetCert CreateCertificate(ISecretsKey newSecretsKeyMayBeNull, string hostName = null)
        {
            CheckIsNotRoot("CreateCertificate");

            if (!ShouldCarrySecretsKey && newSecretsKeyMayBeNull != null)
                throw new SafeSecureException("Not allowed to set a secrets key for a certificate (" + this + ") that should NOT carry one");
            if (hostName != null && Type != CertType.Service)
                throw new SafeSecureException("Not allowed to set a hostname on anything other than a service certificate");

            // The host name replaces the subject name and also the DNS entry of the alternative
            // name. For example, a Service called with "node2" gets the subject "CN=node2" and the
            // DNS name "node2".
            var certificateDn = hostName ?? _wantedSubjectDn;
            // If a carrying type gets a null key, it falls back to the current secrets key from
            // the security setup.
            ISecretsKey newKey = ShouldCarrySecretsKey ? (newSecretsKeyMayBeNull ?? SecretsKey) : null;
            return MakeCertificate(null, newKey, ShouldCarrySecretsKey, certificateDn);
        }

        public void InstallCert(IDotNetCert newCert)
        {
            // Earlier certificates of this type are cleared first so the new one is the only one
            // left. The cache is then emptied so the container reloads from the store.
            CleanupCertificateStoreLocation();
            CertContainer.EmptyCache();

            if (Type == CertType.Service)
            {
                // The file name and the password come from two separate GeneratePwd calls.
                var tempPfxFile = new FileInfo(Path.Combine(Path.GetTempPath(), "cert" + _randomUtil.GeneratePwd() + ".pfx"));
                var pwd = _randomUtil.GeneratePwd();
                try
                {
                    if (tempPfxFile.Exists) { tempPfxFile.Delete(); }
                    using (var fileStream = tempPfxFile.Create())
                    {
                        byte[] bytes = newCert.Export(X509ContentType.Pfx, pwd);
                        fileStream.Write(bytes, 0, bytes.Length);
                    }

                    // The path is quoted so that a temp folder containing spaces stays one
                    // argument. The key is imported with AT_KEYEXCHANGE.
                    _newCmdExec(Command.CERT_UTIL, "-importpfx -p " + pwd + " \"" + tempPfxFile.FullName + "\" AT_KEYEXCHANGE");
                }
                finally
                {
                    // The finally block deletes the temporary PFX even when the export or the
                    // import throws.
                    tempPfxFile.Delete();
                }
            }
            else
            {
                // Types other than Service are added directly to the store name and location of
                // their type, opened writable.
                DoStoreAction((store, icert) => store.Add(icert), false, newCert);
            }
            _log.InfoFormat("Successfully installed certificate at {0}", this);
        }

        /// <summary>
        /// The container is looked up from the setup on every access.
        /// </summary>
        private ICertContainer CertContainer { get { return _certSetup.GetContainer(Type); } }
        private StoreLocation StoreLocation { get { return Type.GetStoreLocation(); } }
        private StoreName StoreName { get { return Type.GetStoreName(); } }
        private ISecretsKey SecretsKey { get { return _securitySetup.SecretsCryptoKey; } }
        private bool ShouldCarrySecretsKey { get { return _certType.ShouldCarrySecretsKey(); } }

        /// <summary>
        /// Service uses the local DNS name, Root uses that name plus "-CA", and ServiceCluster and
        /// Client use fixed names. Any other value throws.
        /// </summary>
        private string GetDefaultSubjectDn(CertType certType)
        {
            switch (certType)
            {
                case CertType.Service: return Localhost;
                case CertType.ServiceCluster: return "GarvovexServiceCluster";
                case CertType.Client: return "GarvovexClient";
                case CertType.Root: return Localhost + ROOT_DN_SUFFIX;
                default: throw new ArgumentOutOfRangeException("certType");
            }
        }

        /// <summary>
        /// Only HostFileNotFoundException is logged before it is rethrown; other exceptions from
        /// the lookup pass through unlogged.
        /// </summary>
        private string Localhost
        {
            get
            {
                try
                {
                    return _dnsHandler.FindDnsMachineForLocalhost();
                }
                catch (HostFileNotFoundException e)
                {
	                _log.Error("Getting local dns to create certificates isn't possible on this node due to missing host.cfg file.", e);
                    throw;
                }
            }
        }

        private void CleanupCertificateStoreLocation()
        {
            // Every earlier certificate of this type is handled, valid or not. The invalid ones
            // are only picked out to be logged.
            var oldCerts = _certValidator.FindAllGarvovexCerts(Type);
            if (oldCerts.Count > 0)
            {
                _log.WarnFormat("When installing certificate, there were already certificates {0} in {1}", string.Join(", ", oldCerts), this);
                var invalids = oldCerts.Where(cert => !_certValidator.IsValidQvCert(cert, Type)).ToList();
                if (invalids.Count > 0)
                {
                    _log.WarnFormat("Of those, {0} are invalid certificates", string.Join(", ", invalids));
                }

                // For Root nothing is removed; any earlier root, even a valid one, is passed to
                // ThrowAndLogFatalRootError.
                if (Type == CertType.Root)
                {
                    // Avoid that it's accidentally suddenly changed to something that mismatches the services.
                    _certSetup.ThrowAndLogFatalRootError("Duplicate or invalid root certificates are not allowed");
                }
                else
                {
                    RemoveCerts(oldCerts);
                    _log.WarnFormat("Removed duplicate or invalid certificates at {0}", this);
                }
            }
        }

        private void RemoveCerts(IEnumerable<DotNetCert> listToRemove)
        {
            DoStoreAction((store, icert) =>
            {
                // The items are copied into a new list first, so removing them from the store does
                // not change the sequence while it is being iterated.
                foreach (var dotNetCert in new List<DotNetCert>(listToRemove))
                {
                    store.Remove(dotNetCert);
                    _log.Info("Removed <" + dotNetCert + "> of " + this);
                }
            }, false, null);
        }

        private void DoStoreAction(Action<DotNetStore, IDotNetCert> action, bool readOnly, IDotNetCert optCert)
        {
            // The store location and name always come from this creator's Type.
            _certUtil.DoStoreAction(StoreLocation, StoreName, action, readOnly, optCert);
        }
        private void CheckIsNotRoot(string mtd)
        {
            if (Type == CertType.Root)
                throw new SafeSecureException("Not allowed to call method " + mtd + " on CertContainer that is ROOT");
        }

        /// <summary>
        /// Runs the steps in this order: key pair, serial number, signer and issuer, subject and
        /// validity, public key, common extensions, optional secrets key, signing and wrapping. Any
        /// failure is logged with this creator's container and then rethrown.
        /// </summary>
        private IOwnedDotNetCert MakeCertificate(string externalRootCertThumbprint, ISecretsKey newKeyMayBeNull, bool shouldCarrySecretsKey, 
                                                 string certificateDn, bool selfSignedRootBasicConstraintsCA = true)
        {
            try
            {
                ICertContainer rootContainer = _certSetup.GetContainer(CertType.Root);
                var keyPairGenerator = new RsaKeyPairGenerator();
                // The RSA key size comes from the crypto support, and the randomness comes from
                // CryptoApiRandomGenerator.
                keyPairGenerator.Init(new KeyGenerationParameters(new SecureRandom(new CryptoApiRandomGenerator()), _cryptoSupport.SignatureBitLength));
                var pair = keyPairGenerator.GenerateKeyPair();

                var privKey = pair.Private;
                var pubKey = pair.Public;

                // 8 * 15 = 120 bits, so the probable prime serial number is positive and fits in
                // 15 bytes, within the 20-octet limit for certificate serial numbers.
                const int bitsInCertificateSerialNumber = 8 * 15;
                var serial = BigInteger.ProbablePrime(bitsInCertificateSerialNumber, new SecureRandom());
                var gen = _newGenerator();

                AsymmetricKeyParameter signingKey;
                string issuerDn;
                AuthorityKeyIdentifier authorityKeyIdentifier;
                if (Type == CertType.Root)
                {
                    // A null or empty thumbprint selects the self-signed case.
                    if (string.IsNullOrEmpty(externalRootCertThumbprint))
                    {
                        // To create a self-signed root certificate
                        signingKey = privKey;
                        // The issuer is built from the same name as the subject, so the two names
                        // match, as a self-signed certificate needs.
                        issuerDn = "CN=" + certificateDn;
                        authorityKeyIdentifier = new AuthorityKeyIdentifier(SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(pubKey));
                        // The CA constraint is added only when the caller leaves
                        // selfSignedRootBasicConstraintsCA at its default of true.
                        if (selfSignedRootBasicConstraintsCA) AddBasicConstraintsCA(gen);
                    }
                    else
                    {
                        // To create an intermediate CA cert, we're using a different cert as source of both signing key
                        // and DN.
                        var rootCerts = _certUtil.FindCertsByThumbprint(StoreLocation, StoreName, externalRootCertThumbprint, true);
                        var searchedFor = " with thumbprint <" + externalRootCertThumbprint + "> for use as signer of Garvovex Sense's own intermediate CA "+certificateDn+".";

                        // No match throws, and several matches only log a warning before the first
                        // one is used.
                        if (rootCerts.Count == 0) throw new SafeSecureException("Couldn't find any valid certificates in " + StoreName + " at " + StoreLocation + searchedFor);
                        if (rootCerts.Count > 1) _log.Warn("Found more than one certificates " + searchedFor);
                        var externalCert = rootCerts[0];
                        var approvedIntermediateRootCertPrivateKey = (RSACryptoServiceProvider) externalCert.PrivateKey;
                        var approvedIntermediateCert = DotNetUtilities.FromX509Certificate(externalCert.MicrosoftCertificate);
                        // The intermediate CA is signed with the external certificate's private key.
                        signingKey = DotNetUtilities.GetRsaKeyPair(approvedIntermediateRootCertPrivateKey).Private;
                        // The authority key identifier is taken from the external certificate, so
                        // the new certificate chains to that issuer.
                        authorityKeyIdentifier = new AuthorityKeyIdentifierStructure(approvedIntermediateCert);
                        // The issuer name is the external certificate's subject, while the subject
                        // stays "CN=" plus certificateDn.
                        issuerDn = externalCert.Subject;
                        const string oid = "2.5.29.32.0"; // corresponds to "any policy" according to http://en.wikipedia.org/wiki/X.509#Certificate_filename_extensions
                        var infoAsn1EncodableVector = new Asn1EncodableVector();
                        var policyIdentifiers = new PolicyInformation(new DerObjectIdentifier(oid));
                        infoAsn1EncodableVector.Add(policyIdentifiers);
                        // The policies extension is marked critical.
                        gen.AddExtension(X509Extensions.CertificatePolicies, true, new DerSequence(infoAsn1EncodableVector));
                        
                        AddBasicConstraintsCA(gen);

                        // The single Hashtable entry maps an issuer-domain policy (the key) to a
                        // subject-domain policy (the value). The extension is marked critical.
                        var policyMappings = new Hashtable();
                        policyMappings["2.16.840.1.101.3.2.1.48.1"] = "2.16.840.1.101.3.2.1.48.2";
                        gen.AddExtension(X509Extensions.PolicyMappings, true, new PolicyMappings(policyMappings));
                    }
                }
                else
                {
                    // Not root cert means the certificate is issued by the root certificate.
                    var issuer = rootContainer.Certificate;
                    // The private key of the root container's certificate signs every certificate
                    // that is not a root.
                    var rootCertPrivateKey = (RSACryptoServiceProvider)issuer.PrivateKey;
                    if (rootCertPrivateKey == null)
                    {
                        _log.ErrorFormat("{0} doesn't have a private key when trying to sign {1}", rootContainer, this);
                    }
                    var signerKeyPair = DotNetUtilities.GetRsaKeyPair(rootCertPrivateKey);
                    signingKey = signerKeyPair.Private;
                    // The authority key identifier comes from the root's public key, which links
                    // this certificate to its signer.
                    authorityKeyIdentifier = new AuthorityKeyIdentifier(SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(signerKeyPair.Public));
                    issuerDn = issuer.Subject;

                    if (Type == CertType.Service)
                    {
                        // When this certificate is also a SSL certificate for qrs traffic, this extension will define usage of it this way.
                        var otherNamesVector = new Asn1EncodableVector();
                        // The DNS entry equals certificateDn, which is either the host name or the
                        // default local DNS name. The extension is not critical.
                        var dnsEntry = new GeneralName(GeneralName.DnsName, certificateDn);
                        otherNamesVector.Add(dnsEntry);
                        gen.AddExtension(X509Extensions.SubjectAlternativeName, false, new DerSequence(otherNamesVector));
                    }
                }

                var subjectDN = new X509Name("CN=" + certificateDn);
                var issuerDN = new X509Name(issuerDn);

                // figure out that the thread has to have InvariantCulture, otherwise GetKeys returns garbage
                var restore = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

                gen.SetSerialNumber(serial);
                gen.SetSubjectDn(subjectDN);
                gen.SetIssuerDn(issuerDN);
                // The certificate expires ten years after creation; with the seven-day backdating
                // below, the full validity is about ten years and seven days.
                gen.SetNotAfter(DateTime.UtcNow.AddYears(10));
                // We subtract 7 days to avoid the issue that if there would be a slight time skew between the client and the server,
                // with validity the same time as the certificate creation, would fail as it would be dated slightly in the future.
                gen.SetNotBefore(DateTime.UtcNow.Subtract(new TimeSpan(7, 0, 0, 0)));
                gen.SetSignatureAlgorithm(_cryptoSupport.SignatureAlgorithm);
                gen.SetPublicKey(pubKey);
                
                // The culture is restored after the generator fields are set and before the
                // extensions are added.
                Thread.CurrentThread.CurrentCulture = restore;

                AddCommonExtensions(gen, pubKey, authorityKeyIdentifier);

                if (shouldCarrySecretsKey)
                {
                    // This is reached only when callers passed the flag as true; the public
                    // methods then supply a key.
                    newKeyMayBeNull.AttachToCertificate(gen, pubKey);
                }

				// The certificate is signed with the issuer's key (its own key only for a
				// self-signed root), while the owned wrapper below receives the new subject
				// private key.
				var qsCert = gen.Generate(signingKey);
				var tmp = new BcCertificate(qsCert);
				var owned = _certFactory.Create(tmp, privKey, StoreLocation);
                _log.InfoFormat("Successfully created certificate {0} at {1}", owned, this);
                return owned;
            }
            catch (Exception e)
            {
                _log.Error("When trying to create certificate for " + this + ": ", e);
                throw;
            }
        }

        /// <summary>
        /// Adds the subject key identifier from the new public key, the given authority key
        /// identifier and a private extension holding Type.ToExtensionValue(). All three are
        /// non-critical.
        /// </summary>
        private void AddCommonExtensions(ICertGeneratorWrapper gen, AsymmetricKeyParameter publicKey, AuthorityKeyIdentifier authKeyId)
        {
            gen.AddExtension(X509Extensions.SubjectKeyIdentifier, false, new SubjectKeyIdentifier(SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(publicKey)));
            gen.AddExtension(X509Extensions.AuthorityKeyIdentifier, false, authKeyId);
            gen.AddExtension("1.3.6.1.5.5.7.13.3", false, Type.ToExtensionValue());
        }

        private static void AddBasicConstraintsCA(ICertGeneratorWrapper gen)
        {
            // The constraint is marked critical and sets the CA flag with no path length limit.
            gen.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
        }
        
        /// <summary>
        /// Every log message and exception text that includes this object shows the container's
        /// description.
        /// </summary>
        public override string ToString() { return CertContainer.ToString(); }
    }
}
