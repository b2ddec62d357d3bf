using System;
using System.IO;
using System.Linq;
using Org.BouncyCastle.Asn1;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Autofac;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;
using SelneTro.Communication.Security.Certificates;

namespace SelneTro.Communication.Tests
{
    /// <summary>
    /// Makes a root, a service and a client certificate carrying the product's type marker (what
    /// the installer does), and puts them into the TLS container's stores through CertUtil; the root
    /// also into the machine's root store. Dispose takes them out again.
    /// </summary>
    [Xunit.CollectionDefinition("Certificates")]
    public class CertificatesCollection : Xunit.ICollectionFixture<TestCertificates>
    {
    }

    /// <summary>
    /// One instance serves the whole "Certificates" collection, and Dispose removes everything it
    /// added.
    /// </summary>
    public sealed class TestCertificates : IDisposable
    {
        /// <summary>
        /// One generator is shared for keys, serial numbers and signatures.
        /// </summary>
        private static readonly SecureRandom _random = new SecureRandom();

        public IOwnedDotNetCert Root { get; }
        public IOwnedDotNetCert Service { get; }
        public IOwnedDotNetCert Client { get; }
        public X509Certificate RootBc { get; }

        public TestCertificates()
        {
            var rootKeys = NewKeys();
            // A new Guid in the subject makes each run's root distinct, and with it the hash file
            // name. "CN=ignored" is not used, because Make takes the subject as issuer for a CA.
            RootBc = Make("CN=Test Root " + Guid.NewGuid().ToString("N"), rootKeys.Public, "CN=ignored", rootKeys.Private, CertType.Root, true);
            Root = Load(RootBc, rootKeys.Private, CertType.Root);
            // Issued certificates name the root's subject as issuer and are signed with the root
            // key, so they chain to it.
            Service = Issue("CN=localhost", CertType.Service, rootKeys.Private);
            Client = Issue("CN=client.test", CertType.Client, rootKeys.Private);

            // The TLS container's stores are MemoryCertificateStore collections.
            var util = TestHost.TlsContainer.Resolve<CertUtil>();
            util.DoStoreAction(CertType.Root, (store, cert) => store.Add(cert), Root);
            util.DoStoreAction(CertType.Service, (store, cert) => store.Add(cert), Service);
            util.DoStoreAction(CertType.Client, (store, cert) => store.Add(cert), Client);
            // The root also goes into the machine's trusted roots, and (for Mono's TLS, which reads
            // its own folder of roots) into the user's TLS root folder.
            TestHost.Container.Resolve<CertUtil>().DoStoreAction(CertType.Root, (store, cert) => store.Add(cert), Root);
            Directory.CreateDirectory(Path.GetDirectoryName(TlsRootFile));
            // PEM form: base64 of the DER bytes, broken into lines of 76 characters between the
            // BEGIN and END lines.
            File.WriteAllText(TlsRootFile, "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(RootBc.GetEncoded(), Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n");
        }

        /// <summary>
        /// Mono's TLS finds trusted roots by the OpenSSL subject hash: SHA-1 over the subject's
        /// RDNs with lower-cased UTF8String values, first four bytes little-endian.
        /// </summary>
        private string TlsRootFile
        {
            get
            {
                var canonical = new MemoryStream();
                // Only the first attribute of each RDN is read; the subjects made here have one
                // per RDN.
                foreach (var rdn in ((Asn1Sequence)RootBc.SubjectDN.ToAsn1Object()).Cast<Asn1Set>())
                {
                    var ava = (Asn1Sequence)rdn[0];
                    var value = ((IAsn1String)ava[1]).GetString().Trim().ToLowerInvariant();
                    // Each RDN is re-encoded as a SET holding one SEQUENCE of OID and UTF8String.
                    // The sets are concatenated without an outer SEQUENCE.
                    var encoded = new DerSet(new DerSequence(ava[0], new DerUtf8String(value))).GetEncoded();
                    canonical.Write(encoded, 0, encoded.Length);
                }
                var hash = SHA1.Create().ComputeHash(canonical.ToArray());
                // For example, a hash starting 12 34 56 78 gives "78563412.0", where ".0" marks
                // the first file for that hash.
                var name = BitConverter.ToUInt32(hash, 0).ToString("x8") + ".0";
                // This is computed afresh from RootBc on each read, so Dispose deletes the same
                // file that was written.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "new-certs", "Trust", name);
            }
        }

        private IOwnedDotNetCert Issue(string subject, CertType type, AsymmetricKeyParameter rootKey)
        {
            var keys = NewKeys();
            return Load(Make(subject, keys.Public, RootBc.SubjectDN.ToString(), rootKey, type, false), keys.Private, type);
        }

        public static AsymmetricCipherKeyPair NewKeys()
        {
            var generator = new RsaKeyPairGenerator();
            // RSA keys of 2048 bits.
            generator.Init(new KeyGenerationParameters(_random, 2048));
            return generator.GenerateKeyPair();
        }

        public static X509Certificate Make(string subject, AsymmetricKeyParameter publicKey, string issuer, AsymmetricKeyParameter signingKey, CertType? type, bool ca)
        {
            var generator = new X509V3CertificateGenerator();
            // A random 120-bit prime keeps the serial positive and well within the 20 octets
            // allowed.
            generator.SetSerialNumber(BigInteger.ProbablePrime(120, _random));
            generator.SetSubjectDN(new X509Name(subject));
            // CA certificates are self-signed: the issuer is the subject, and the issuer argument
            // is ignored.
            generator.SetIssuerDN(new X509Name(ca ? subject : issuer));
            // Valid from a day back to two days ahead, so a small clock difference cannot fail the
            // tests.
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddDays(2));
            generator.SetPublicKey(publicKey);
            generator.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(ca));
            if (!ca)
            {
                // The DNS name is the subject minus its three-character "CN=" prefix:
                // "CN=localhost" gives "localhost". Subjects must therefore start with "CN=".
                generator.AddExtension(X509Extensions.SubjectAlternativeName, false, new GeneralNames(new GeneralName(GeneralName.DnsName, subject.Substring(3))));
                // Both purposes are set so that the same kind of certificate works on either side
                // of TLS.
                generator.AddExtension(X509Extensions.ExtendedKeyUsage, false, new ExtendedKeyUsage(KeyPurposeID.IdKPServerAuth, KeyPurposeID.IdKPClientAuth));
            }
            if (type.HasValue)
            {
                // The marker is non-critical, so TLS stacks that do not know the OID still accept
                // the certificate.
                generator.AddExtension(CertUtil.QV_CERT_EXTENSION_OID, false, type.Value.ToExtensionValue());
            }
            return generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", signingKey, _random));
        }

        private static IOwnedDotNetCert Load(X509Certificate cert, AsymmetricKeyParameter privateKey, CertType type)
        {
            return TestHost.Container.Resolve<IOwnedDotNetCertFactory>().Create(new BcCertificate(cert), privateKey, type.GetStoreLocation());
        }

        public void Dispose()
        {
            var util = TestHost.TlsContainer.Resolve<CertUtil>();
            // Certificates come out in the reverse order they went in. The root is taken from both
            // containers' stores and its file is deleted.
            util.DoStoreAction(CertType.Client, (store, cert) => store.Remove(cert), Client);
            util.DoStoreAction(CertType.Service, (store, cert) => store.Remove(cert), Service);
            util.DoStoreAction(CertType.Root, (store, cert) => store.Remove(cert), Root);
            TestHost.Container.Resolve<CertUtil>().DoStoreAction(CertType.Root, (store, cert) => store.Remove(cert), Root);
            File.Delete(TlsRootFile);
        }
    }
}
