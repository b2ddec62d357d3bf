/*
 * Manages one certificate slot in a Windows certificate store for a root, service or client role;
 * the store name and location come from the CertType. The installed certificate, plus the secrets
 * key extracted from it for service certificates, is found lazily and cached as a single pair. The
 * create methods generate a new RSA key pair and sign the new certificate in one of three ways:
 * with itself, with an external root found by thumbprint, or with the root container's private
 * key. They cache the result, and InstallCert writes a certificate into the store. Validation
 * checks the dates, the type extension, the secrets key and the signature against the root.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Prng;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Utilities.IO.Pem;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;
using SelneTro.Common.Security.Cryptography;
using SelneTro.Common.Security.Exceptions;
using SelneTro.Logging;

namespace SelneTro.Common.Security.Certificates
{
	   public class CertContainer : ICertContainer
	   {
		     private readonly ICryptoSupport _cryptoSupport;
		     private readonly CertUtil _certUtil;
		     private readonly Func<KeyContainer, ISecretsKey> _newSecretsKey;
		     private readonly IQSLog _log;
		     private readonly ISecuritySetup _setup;
		     private readonly Func<Command, string, CommandLineExecutor> _newCmdExec;
		     private readonly Func<string, CertType, ICertContainer> _newCertContainer;
		     private readonly IDotNetCertFactory _certFactory;
		     private readonly ISecureRandomUtil _randomUtil;
		     private readonly Func<ICertGeneratorWrapper> _newGenerator;
		     private readonly CertType _certType;
		     private readonly string _defaultDn;
		     private readonly StoreLocation _storeLocation;

		     private readonly StoreName _storeName;
		     /// <summary>
		     /// Used as the logger's source type.
		     /// </summary>
		     private static readonly Type _declaringType = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType;

		     /// <summary>
		     /// Key and certificate are cached as one reference, so they are always replaced
		     /// together. Key is null for types that carry no secrets key.
		     /// </summary>
		     private class CertKeyPair
		     {
				   public readonly ISecretsKey Key;
				   public readonly DotNetCert Cert;

				   public CertKeyPair(ISecretsKey key, DotNetCert cert)
				   {
						 Key = key;
						 Cert = cert;
				   }
		     }

		     /// <summary>
		     /// The static _emptyPair is initialized before any instance exists, so each container
		     /// starts with the sentinel. The sentinel means "nothing looked up or found". It is
		     /// compared by reference, so a separately built CertKeyPair(null, null) would count as
		     /// found.
		     /// </summary>
		     private CertKeyPair _certAndSecretsKey = _emptyPair;
		     private static readonly CertKeyPair _emptyPair = new CertKeyPair(null, null);

		     public CertContainer(string defaultDn,
																 CertType certType,
																 IQSLogManager logManager,
																 ISecuritySetup setup,
																 ICryptoSupport cryptoSupport,
																 CertUtil certUtil,
																 IDotNetCertFactory certFactory,
																 ISecureRandomUtil randomUtil,
																 Func<ICertGeneratorWrapper> newGenerator,
																 Func<KeyContainer, ISecretsKey> newSecretsKey,
																 Func<Command, string, CommandLineExecutor> newCmdExec,
																 Func<string, CertType, ICertContainer> newCertContainer)
		     {
				   _defaultDn = defaultDn;
				   _certType = certType;
				   _setup = setup;
				   _cryptoSupport = cryptoSupport;
				   _certUtil = certUtil;
				   _certFactory = certFactory;
				   _randomUtil = randomUtil;
				   _newGenerator = newGenerator;
				   _newSecretsKey = newSecretsKey;
				   _newCmdExec = newCmdExec;
				   _newCertContainer = newCertContainer;
				   _log = logManager.GetLogger(Facility.Security, _declaringType);
				   // The store name and location are derived from the type once, so copies made
				   // with the same type point at the same store.
				   _storeName = certType.GetStoreName();
				   _storeLocation = certType.GetStoreLocation();
		     }

		     private bool IsWildcard
		     {
				   // A null DefaultDn makes a wildcard container. FindCert may then choose among
				   // several service certificates, and InstallCert leaves any existing
				   // certificates in place.
				   get { return DefaultDn == null; }
		     }

		     private CertKeyPair CertAndSecretsKey
		     {
				   get
				   {
						 // The store is searched only while the sentinel is cached. If nothing
						 // acceptable is found, the sentinel stays, so the next read searches
						 // again.
						 if (_certAndSecretsKey == _emptyPair)
						 {
							   var cert = FindCert();
							   if (cert != null)
							   {
									 _certAndSecretsKey = new CertKeyPair(ShouldCarrySecretsKey
										                                      ? ExtractKeyFrom(cert)
										                                      : null, cert);
							   }
						 }
						 return _certAndSecretsKey;
				   }
				   // Assigning null stores the sentinel, which forces a new lookup on the next
				   // read.
				   set { _certAndSecretsKey = value ?? _emptyPair; }
		     }

		     public CertType Type
		     {
				   get { return _certType; }
		     }

		     public bool IsValid
		     {
				   // True once a certificate has been found in the store or created here.
				   get { return !(CertAndSecretsKey == _emptyPair); }
		     }

		     public ICertContainer Copy(string newName)
		     {
				   // The factory must return a CertContainer, or the cast throws. The copy shares
				   // this container's cached pair, so it reports the same certificate and key
				   // without a store lookup of its own.
				   CertContainer copy = ((CertContainer)_newCertContainer(newName, _certType));
				   copy.CertAndSecretsKey = CertAndSecretsKey;
				   return copy;
		     }

		     public ICertContainer Copy()
		     {
				   return Copy(_defaultDn);
		     }

		     public bool ShouldCarrySecretsKey
		     {
				   get { return _certType == CertType.Service; }
		     }

		     public string DefaultDn
		     {
				   get { return _defaultDn; }
		     }

		     public StoreLocation StoreLocation
		     {
				   get { return _storeLocation; }
		     }

		     public StoreName StoreName
		     {
				   get { return _storeName; }
		     }

		     /// <summary>
		     /// Throws for every type except Service. For a service container this can still return
		     /// null when no acceptable certificate exists.
		     /// </summary>
		     [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
			 public ISecretsKey SecretsKey
		     {
				   get
				   {
						 if (ShouldCarrySecretsKey)
						 {
							   return CertAndSecretsKey.Key;
						 }
						 throw new SafeSecureException("Tried to fetch SecretsKey from " + this +
									 "; only " + CertType.Service + " carries SecretsKey!");
				   }
		     }

		     public DotNetCert Certificate
		     {
				   get { return CertAndSecretsKey.Cert; }
		     }

		     private void CheckIsNotRoot(string mtd)
		     {
				   if (Type == CertType.Root)
				   {
						 throw new SafeSecureException("Not allowed to call method " + mtd +
						                               " on CertContainer that is ROOT");
				   }
		     }

		     public void CreateExternalCertificate(bool includeSecretsKey)
		     {
				   CheckIsNotRoot("CreateExternalCertificate");
				   // The key is taken from the currently found certificate, which can trigger a
				   // store lookup, only for a service container with includeSecretsKey set. For
				   // example, a Service container with includeSecretsKey false gets a certificate
				   // with no key attached, and its cached Key is null.
				   ISecretsKey newSecretsKeyMayBeNull = ShouldCarrySecretsKey && includeSecretsKey != false
					                                        ? SecretsKey
					                                        : null;
				   // secrets key container is only passed onto outside when includeSecretsKey is true
				   MakeCertificate(null, newSecretsKeyMayBeNull, ShouldCarrySecretsKey && includeSecretsKey, DefaultDn);
		     }

		     public void CreateRootCertificate(string externalRootCertThumbprint)
		     {
				   if (Type != CertType.Root)
				   {
						 throw new SafeSecureException("Not allowed to call method CreateRootCertificate " +
						                               "on any other CertContainer than ROOT");
				   }
				   // A null or empty thumbprint gives a self-signed root. Otherwise the root is
				   // issued as an intermediate CA signed by the external certificate.
				   MakeCertificate(externalRootCertThumbprint, null, ShouldCarrySecretsKey, DefaultDn);
		     }

		     public void CreateCertificate(ISecretsKey newSecretsKeyMayBeNull, string hostName = null)
		     {
				   CheckIsNotRoot("CreateCertificate");
				   if (!ShouldCarrySecretsKey && newSecretsKeyMayBeNull != null)
				   {
						 throw new SafeSecureException("Not allowed to set a secrets key for a certificate (" + this +
						                               ") that should NOT carry one");
				   }
				   if (hostName != null && Type != CertType.Service)
				   {
						 throw new SafeSecureException("Not allowed to set a hostname on anything other than a service certificate");
				   }
				   // A hostName, which only service certificates accept, replaces DefaultDn as the
				   // subject CN.
				   string newCertDn = hostName ?? DefaultDn;
				   // For a Service container, a null argument falls back to the key of the
				   // certificate found now, so recreating a service certificate keeps its existing
				   // secrets key.
				   ISecretsKey secretsKey = ShouldCarrySecretsKey
						 ? newSecretsKeyMayBeNull ?? SecretsKey
						 : null; // any secrets key is to be ignored
				   MakeCertificate(null,
						                           secretsKey,
						                           ShouldCarrySecretsKey, // secrets key is only attached when carried
						                           newCertDn);
		     }

		     /// <summary>
		     /// Builds and signs a new certificate and caches it with its key. The certificate is
		     /// not written to the store here; InstallCert does that.
		     /// </summary>
		     private void MakeCertificate(string externalRootCertThumbprint, ISecretsKey newKeyMayBeNull, bool shouldCarrySecretsKey, string certificateDn)
		     {
				   try
				   {
						 // The root container is fetched for every type, but only non-root types
						 // sign with it.
						 var root = _setup.GetContainer(CertType.Root);

						 // Generate a RSA Certificate with Signing Extensions
						 var keyPairGenerator = new RsaKeyPairGenerator();
						 // The key size comes from the crypto settings, and randomness comes from
						 // the Windows CryptoAPI generator.
						 keyPairGenerator.Init(
								 new KeyGenerationParameters(new SecureRandom(new CryptoApiRandomGenerator()),
										 _cryptoSupport.SignatureBitLength));

						 var rsaKeyPair = keyPairGenerator.GenerateKeyPair();
						 // issuerSerialNumber holds the new private key. It signs a self-signed
						 // root and is passed to the certificate factory with the issued
						 // certificate.
						 AsymmetricKeyParameter issuerSerialNumber = rsaKeyPair.Private;
						 AsymmetricKeyParameter entityPublicKey = rsaKeyPair.Public;

						 // Generating Random Numbers
						 BigInteger serialNumber = BigInteger.ProbablePrime(120, new SecureRandom(new CryptoApiRandomGenerator()));
						 AsymmetricKeyParameter signingKey;
						 string signerIssuerDN;
						 AuthorityKeyIdentifier authorityKeyIdentifier;
						 var gen = _newGenerator();

						 if (Type == CertType.Root)
						 {
							   if (string.IsNullOrEmpty(externalRootCertThumbprint))
							   {
									 // Self-signed: the issuer DN equals the subject DN, and the
									 // authority key identifier is derived from the certificate's
									 // own public key.
									 signingKey = issuerSerialNumber;
									 signerIssuerDN = "CN=" + certificateDn; // Issuer same as subject
									 authorityKeyIdentifier =
											 new AuthorityKeyIdentifier(
													 SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(
															 entityPublicKey));
							   }
							   else
							   {
									 // using external root, find root cert to sign CA with 
									 var possiblyExternalRootCerts = _certUtil.FindCertsByThumbprint(StoreLocation, StoreName,
										    externalRootCertThumbprint, true); // true: allow external root cert

									 var messageSuffix = " with thumbprint <" + externalRootCertThumbprint +
									                     "> for use as signer of Garvovex Sense's own intermediate CA " + certificateDn + ".";
									 if (possiblyExternalRootCerts.Count == 0)
									 {
										   throw new SafeSecureException("Couldn't find any valid certificates in "
										                                 + StoreName + " at " + StoreLocation + messageSuffix);
									 }
									 if (possiblyExternalRootCerts.Count > 1)
									 {
										   _log.Warn("Found more than one certificates " + messageSuffix);
									 }
									 // theoretically there can be more than one match, but all of them has the same signing
									 // certificate, according to Microsoft Certs.msc only one first should be picked when
									 // there's more than one match (https://technet.microsoft.com/en-us/library/cc754841.aspx)

									 var potentialRootCert = possiblyExternalRootCerts[0];

									 // The external root's private key must be an
									 // RSACryptoServiceProvider, or the cast throws. It is
									 // converted to a BouncyCastle key pair to sign the new CA.
									 var privateKey = (RSACryptoServiceProvider)potentialRootCert.PrivateKey;
									 var issuerBccert = DotNetUtilities.FromX509Certificate(potentialRootCert.MicrosoftCertificate);
									 var issuerKeypair = DotNetUtilities.GetRsaKeyPair(privateKey);

									 signingKey = issuerKeypair.Private;
									 authorityKeyIdentifier = new AuthorityKeyIdentifierStructure(issuerBccert);
									 // The issuer DN is the external certificate's full Subject
									 // string, not a "CN=" name built here.
									 signerIssuerDN = potentialRootCert.Subject;

									 // additional extensions, marked as critical
									 var oid = "2.5.29.32.0";
									 // These three extensions are added only for a root signed by
									 // an external root, and all are marked critical.
									 gen.AddExtension(X509Extensions.CertificatePolicies, true, new DerSequence(new Asn1EncodableVector { new PolicyInformation(new DerObjectIdentifier(oid)) }));
									 gen.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(cA: true));
									 // ReSharper disable once UseObjectOrCollectionInitializer
									 var mappings = new Hashtable();
									 mappings["2.16.840.1.101.3.2.1.48.1"] = "2.16.840.1.101.3.2.1.48.2";
									 gen.AddExtension(X509Extensions.PolicyMappings, true, new PolicyMappings(mappings));
							   }
						 }
						 else
						 {
							   // Client and service certificates are signed with the root
							   // container's private key. Their issuer DN is "CN=" plus the root's
							   // DefaultDn, matching the subject that a self-signed root gets.
							   var rootRsa = (RSACryptoServiceProvider)root.Certificate.PrivateKey;
							   if (rootRsa == null)
							   {
									 _log.ErrorFormat("{0} doesn't have a private key when trying to sign {1}", root, this);
							   }
							   var kp = DotNetUtilities.GetRsaKeyPair(rootRsa);
							   signingKey = kp.Private;
							   authorityKeyIdentifier =
									   new AuthorityKeyIdentifier(SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(kp.Public));
							   signerIssuerDN = "CN=" + root.DefaultDn;
						 }

						 // issuer, i.e. root cert
						 var issuerDN = new X509Name(signerIssuerDN);
						 // Subject, i.e. "us"
						 var subjectDN = new X509Name("CN=" + certificateDn);

						 // if root cert uses milliseconds in validity range, fail :(
						 var savedCulture = Thread.CurrentThread.CurrentCulture;
						 // The generator setters run under the invariant culture, and the thread's
						 // previous culture is restored straight after them.
						 Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
						 gen.SetSerialNumber(serialNumber);
						 gen.SetSubjectDn(subjectDN);
						 gen.SetIssuerDn(issuerDN);
						 // The validity runs from seven days before creation to ten years after
						 // it. IsValidQvCert rejects certificates when now is before NotBefore, so
						 // a clock up to a week behind still accepts a new certificate.
						 gen.SetNotAfter(DateTime.UtcNow.AddYears(10));
						 gen.SetNotBefore(DateTime.UtcNow.Subtract(new TimeSpan(7, 0, 0, 0)));
						 gen.SetSignatureAlgorithm(_cryptoSupport.SignatureAlgorithm);
						 gen.SetPublicKey(entityPublicKey);
						 Thread.CurrentThread.CurrentCulture = savedCulture;
						 gen.AddExtension(X509Extensions.SubjectKeyIdentifier, false,
								 new SubjectKeyIdentifier(SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(entityPublicKey)));
						 gen.AddExtension(X509Extensions.AuthorityKeyIdentifier, false, authorityKeyIdentifier);
						 // The type extension written here is what GetGarvovexExtensionValue reads
						 // back. FindAllCerts and IsValidQvCert depend on it matching Type.
						 gen.AddExtension("1.3.6.1.5.5.7.13.3", false, Type.ToExtensionValue());
						 if (shouldCarrySecretsKey)
						 {
							   // The key is written into the certificate's extensions together
							   // with the new public key. Without this step the cached key is
							   // forced to null.
							   newKeyMayBeNull.AttachToCertificate(gen, entityPublicKey);
						 }
						 else
						 {
							   newKeyMayBeNull = null; // any key is to be ignored
						 }
						 Org.BouncyCastle.X509.X509Certificate issuedCert = gen.Generate(signingKey);
						 // The factory receives the signed certificate, the new private key and
						 // the store location. The result replaces the cached pair.
						 DotNetCert cert = _certFactory.Create(
						                                       new BcCertificate(issuedCert), 
						                                       issuerSerialNumber,
						                                       StoreLocation);
						 _log.InfoFormat("Successfully created certificate {0} at {1}", cert, this);
						 CertAndSecretsKey = new CertKeyPair(newKeyMayBeNull, cert);
				   }
				   catch (Exception e)
				   {
						 // Any failure is logged with this container's description and rethrown
						 // unchanged, and the cache is left as it was.
						 _log.Error("When trying to create certificate for " + this + ": ", e);
						 throw;
				   }
		     }

		     public void EmptyCache()
		     {
				   // The setter maps null to the sentinel, so the next read searches the store
				   // again.
				   CertAndSecretsKey = null;
		     }

		     public void InstallCert(DotNetCert newCert)
		     {

				   if (!IsWildcard)
				   {
						 // A non-wildcard container first clears out any existing certificates of
						 // its type; for a root, existing certificates end in a fatal error.
						 CleanupCertificateStoreLocation();
				   }

				   // The cache is reset so that the next read finds the newly installed
				   // certificate, not the previous one.
				   CertAndSecretsKey = _emptyPair;

				   // http://msdn.microsoft.com/en-us/library/system.security.cryptography.x509certificates.x509certificate2.export.aspx
				   // The exported certificate contains only the public key, so additional processing is required to 
				   // export the private key and public key. The following code example shows you how to check that a private
				   // key is present and then export the certificate and private key.

				   if (Type == CertType.Service) // http://msdn.microsoft.com/en-us/library/system.security.cryptography.x509certificates.x509keystorageflags.aspx
				   {
						 // A service certificate is exported with its private key to a temporary
						 // PFX protected by a random password. That file goes to a
						 // CommandLineExecutor created for Command.CERT_UTIL with AT_KEYEXCHANGE.
						 // The finally block deletes the file even when the export or import
						 // fails.
						 string tempPwd = _randomUtil.GeneratePwd();
						 // The random file name comes from the same generator as the password; a
						 // file already at that path is deleted first.
						 FileInfo tempFile = new FileInfo(Path.Combine(Path.GetTempPath(), "cert" + _randomUtil.GeneratePwd() + ".pfx"));
						 try
						 {
							   if (tempFile.Exists)
							   {
									 tempFile.Delete();
							   }
							   using (FileStream fs = tempFile.Create())
							   {

									 byte[] bytesToWrite = newCert.Export(X509ContentType.Pfx, tempPwd);
									 fs.Write(bytesToWrite, 0, bytesToWrite.Length);
							   }

							   _newCmdExec(Command.CERT_UTIL, "-importpfx -p " + tempPwd + " \"" + tempFile.FullName + "\" AT_KEYEXCHANGE");
						 }
						 finally
						 {
							   tempFile.Delete();
						 }
				   }
				   else
				   {
						 // Other types are added to this container's store directly.
						 DoStoreAction((store, icert) => { store.Add(icert); }, false, newCert);
				   }
				   _log.InfoFormat("Successfully installed certificate at {0}", this);

		     }

		     private ISecretsKey ExtractKeyFrom(DotNetCert cert)
		     {
				   return _newSecretsKey(new KeyContainer(cert));
		     }

		     private IList<DotNetCert> FindAllCerts()
		     {
				   // The certificates that the utility returns for this type are also filtered on
				   // the type extension, so only certificates marked with this Type remain.
				   return _certUtil.FindAllSenseCerts(Type, false)
						 .Where(cert => GetGarvovexExtensionValue(cert) == Type).ToList();
		     }

		     private DotNetCert FindCert()
		     {
				   IList<DotNetCert> allCerts = FindAllCerts();
				   // A wildcard service container takes the first certificate whose secrets key
				   // can be extracted, or null if there is none.
				   if (IsWildcard && ShouldCarrySecretsKey)
				   {
						 allCerts = allCerts.Where(HasCorrectSecretsKey).ToList();
						 int count = allCerts.Count();
						 _log.InfoFormat(CultureInfo.InvariantCulture,
								 "Found {0} certificates that carry valid secrets key",
								 count);
						 var certWithKey = allCerts.FirstOrDefault();
						 if (count > 0)
						 {
							   _log.InfoFormat(CultureInfo.InvariantCulture,
										   "Chose {0} as wildcard certificate that contains valid secrets key",
										   certWithKey);
						 }
						 return certWithKey;
				   }
				   // Otherwise exactly one certificate must match and pass validation. For
				   // example, two matches give null, so IsValid stays false.
				   return allCerts.Count == 1 && IsValidQvCert(allCerts[0]) ? allCerts[0] : null;
		     }

			 private void CleanupCertificateStoreLocation()
		     {
				   var allCerts = FindAllCerts();
				   // Every existing certificate of this type is treated as a conflict, valid or
				   // not. The invalid ones are only listed in the warning.
				   if (allCerts.Count > 0)
				   {
						 _log.WarnFormat("When installing certificate, there were already certificates {0} in {1}",
								 String.Join(", ", allCerts), this);
						 var invalidCertificates = allCerts.Where(cert => !IsValidQvCert(cert)).ToList();
						 if (invalidCertificates.Count > 0)
						 {
							   _log.WarnFormat("Of those, {0} are invalid certificates",
										 String.Join(", ", invalidCertificates));
						 }
						 if (Type == CertType.Root)
						 {
							   _setup.ThrowAndLogFatalRootError("Duplicate or invalid root certificates are not allowed");
						 }
						 else
						 {
							   // For client and service containers, all the existing certificates
							   // are removed, not just the invalid ones.
							   RemoveCerts(allCerts);
							   _log.WarnFormat("Removed duplicate or invalid certificates at {0}", this);
						 }
				   }
		     }

		     private void RemoveCerts(IEnumerable<DotNetCert> listToRemove)
		     {
				   DoStoreAction((store, icert) =>
				   {
						 // The list is copied before the loop so that the removals are made from a
						 // fixed snapshot. The store action's certificate argument is null and is
						 // not used here.
						 foreach (DotNetCert cert in new List<DotNetCert>(listToRemove))
						 {
							   store.Remove(cert);
							   _log.Info("Removed <" + cert + "> of " + this);
						 }
				   }, false, null);
		     }

		     private void LogInvalidReason(DotNetCert cert, string toLog)
		     {
				   _log.WarnFormat("Certificate {0} is invalid because {1}", cert, toLog);
		     }

		     /// <summary>
		     /// The checks run in order: validity dates, the type extension, then the secrets key
		     /// when one is carried, then a check that depends on the type. The first failure logs
		     /// its reason and returns false.
		     /// </summary>
		     private bool IsValidQvCert(DotNetCert cert)
		     {
				   var now = DateTime.UtcNow;
				   CertType extVal = GetGarvovexExtensionValue(cert);
				   DateTime notBefore = cert.NotBefore;
				   DateTime notAfter = cert.NotAfter;
				   if (now < notBefore || now > notAfter)
				   {
						 LogInvalidReason(cert, "current time (" + now + ") is outside bounds "
												         + notBefore + " to " + notAfter);
						 return false;
				   }
				   if (extVal == CertType.Illegal)
				   {
						 LogInvalidReason(cert, "the garvovex certificate extension value '" + extVal + "' is not a correct one");
						 return false;
				   }
				   if (extVal != Type)
				   {
						 LogInvalidReason(cert, "it was located among the " + Type +
												         " certificates, but was marked as a " + extVal + " certificate");
						 return false;
				   }
				   if (ShouldCarrySecretsKey && !HasCorrectSecretsKey(cert))
				   {
						 LogInvalidReason(cert, "it should have a correct secrets key attached, but it doesn't");
						 return false;
				   }

				   switch (Type)
				   {
						 case CertType.Service:
						 case CertType.Client:
							   bool isValid = IsCorrectlySigned(cert);
							   if (!isValid)
							   {
									 LogInvalidReason(cert, "it was not signed correctly by " + _setup.RootContainer);
							   }
							   return isValid;
						 case CertType.Root:
							   var service = _setup.StartupService;
							   switch (service)
							   {
									 case StartupService.CentralQrs:
										   if (!cert.HasAccessToPrivateKey())
										   {
												 LogInvalidReason(cert, "the central node needs access to the private key of this root certificate");
										   }
										   return cert.HasAccessToPrivateKey();
									 case StartupService.RimQrs:
										   if (cert.HasPrivateKey)
										   {
												 _log.WarnFormat("Garvovex root certificate {0} has a private key on a rim node.", cert);
												 _log.Warn(
														 "In the normal case the private key of the root certificate should " +
														 "only exist on the central node. Spreading the private key to other " +
														 "nodes - rim- or otherwise - increases the chances of theft thus " +
														 "resulting in certificate forgery.");
										   }
										   return true;
									 case StartupService.OtherService:
										   return true;
									 default:
										   // An unknown startup service or certificate type throws
										   // instead of returning false.
										   throw new InvalidEnumArgumentException("Incorrect startup service " + service);
							   }
						 default:
							   throw new InvalidEnumArgumentException("The certificate type " + Type +
																	  " isn't valid as a property of " + GetType());
				   }
		     }

		     private bool IsCorrectlySigned(DotNetCert cert)
		     {
				   var maybeRootContainer = _setup.RootContainer.Certificate;
				   // A certificate without access to its own private key, or checked when no root
				   // certificate is present, is reported as not correctly signed.
				   if (maybeRootContainer != null && cert.HasAccessToPrivateKey())
				   {
						 var issuer = maybeRootContainer.FromX509Certificate();
						 try
						 {
							   var certificateToCheck = cert.FromX509Certificate();
							   // according to https://tools.ietf.org/html/rfc3280#section-4.1.1.2
							   // rootCertificate is secure and if we have a SignatureAlgorithm of sha1
							   // newerCertificate has the same algorithm as older
							   // hence, to verify a copy of newerCertificate with olderCertificates
							   // public key to check if is signed, is bulletproof in our case
							   certificateToCheck.Verify(issuer.GetPublicKey());
							   return true;
						 }
						 catch (InvalidKeyException e)
						 {
							   // ignored, we know
							   _log.Debug("Certificate " + cert + " was not signed by root certificate " + maybeRootContainer, e);
						 }
				   }
				   return false;
		     }

		     private bool HasCorrectSecretsKey(DotNetCert cert)
		     {
				   // Both secrets key extensions must be present. The certificate's private key
				   // must also be exportable, and extraction must return a non-null key.
				   var certExtension = cert.Extensions["1.3.6.1.5.5.7.13.1"];
				   var certIvExtension = cert.Extensions["1.3.6.1.5.5.7.13.2"];
				   if (certExtension == null || certIvExtension == null)
				   {
						 _log.WarnFormat("Couldn't find SecretsKey extensions on certificate {0} for {1}", cert, this);
				   }
				   else
				   {
						 bool isExportable;
						 try
						 {
							   var rsaProvider = cert.PrivateKey as RSACryptoServiceProvider;

							   // A private key that is not an RSACryptoServiceProvider, or no
							   // private key at all, counts as exportable. A
							   // CryptographicException while reading it counts as not exportable.
							   isExportable = rsaProvider == null || rsaProvider.CspKeyContainerInfo.Exportable;
						 }
						 catch (CryptographicException)
						 {
							   isExportable = false;
						 }
						 if (!isExportable)
						 {
							   _log.WarnFormat("Can't access private key on {0}; this means database secrets key can't be extracted", cert);
							   _log.Warn("The above is probably due to that certificate private key wasn't marked as 'Exportable' "
												   + "when doing import into windows certificate store");
							   return false;
						 }

						 try
						 {
							   return ExtractKeyFrom(cert) != null;
						 }
						 catch (Exception exc)
						 {
							   _log.Debug("Failed to extract secretskey", exc);
							   // The innermost exception is checked so that a wrapped
							   // CryptographicException still leads to the advice about the
							   // Exportable flag. Every extraction failure returns false.
							   Exception e = exc;
							   while (e.InnerException != null)
							   {
									 e = e.InnerException;
							   }
							   if (e is CryptographicException)
							   {
									 _log.WarnFormat("Couldn't extract database secrets key from certificate <{0}>;", cert);
									 _log.Warn(
										   "Probably because certificate private key wasn't marked as 'Exportable' when doing import into windows certificate store");
							   }
						 }
				   }
				   return false;
		     }

		     /// <summary>
		     /// Maps the type extension to a CertType. Missing, null or unparsable values give
		     /// Illegal, except one legacy text value, which maps to GarvovexView.
		     /// </summary>
		     private CertType GetGarvovexExtensionValue(DotNetCert cert)
		     {
				   if (cert != null)
				   {
						 System.Security.Cryptography.X509Certificates.X509Extension value = cert.Extensions["1.3.6.1.5.5.7.13.3"];
						 if (value != null)
						 {
							   try
							   {
									 CertType extVal;
									 return value.ExtensionToCertType(out extVal) ? extVal : CertType.Illegal;
							   }
							   catch (IllegalCertExtensionTypeException exc)
							   {
									 return exc.ExtValue.ToString() == "Qlikview certificate" ? CertType.GarvovexView : CertType.Illegal;
							   }
						 }
				   }
				   return CertType.Illegal;
		     }

		     private void DoStoreAction(Action<DotNetStore, DotNetCert> action,
		                                bool readOnly,
		                                DotNetCert optCert)
		     {
				   // Every store change in this class goes through the utility with this
				   // container's store location and name.
				   _certUtil.DoStoreAction(_storeLocation, _storeName, action, readOnly, optCert);
		     }

		     public override string ToString()
		     {
				   // Reads the field directly instead of the property, so building this text never
				   // triggers a store lookup; the lookup code itself logs with it. The certificate
				   // is appended only when a pair is cached, for example "root certificate
				   // location X/Y with certificate ...".
				   return Type.ToString().ToLowerInvariant()
						 + " certificate location " + _storeLocation + "/" + _storeName
						 + (ReferenceEquals(_certAndSecretsKey, _emptyPair) ? "" :
							 " with certificate " + Certificate.ToCondensedString());
		     }
	   }
}
