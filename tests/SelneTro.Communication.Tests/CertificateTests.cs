using System.Linq;
using Autofac;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Security;
using SelneTro.Communication.Security;
using SelneTro.Communication.Security.Certificates;
using Xunit;

namespace SelneTro.Communication.Tests
{
    /// <summary>
    /// This shares the TestCertificates fixture, so the certificates are made once for the
    /// collection and removed at its end. Classes in one collection never run in parallel.
    /// </summary>
    [Collection("Certificates")]
    public class CertificateTests
    {
        private readonly TestCertificates _certificates;

        public CertificateTests(TestCertificates certificates)
        {
            _certificates = certificates;
        }

        [Fact]
        public void RootIsFoundInTheMachineStoreAndSignsTheServiceCertificate()
        {
            var setup = TestHost.Container.Resolve<ICertSetup>();
            // The cache is emptied so that the root is read from the store again, not from a value
            // cached before the fixture added it.
            setup.RootContainer.EmptyCache();
            Assert.Equal(_certificates.Root.Thumbprint, setup.RootContainer.Certificate.Thumbprint);
            Assert.Contains(setup.FindAllSenseCerts(CertType.Root), c => c.Thumbprint == _certificates.Root.Thumbprint);

            var bc = _certificates.Service.FromX509Certificate();
            bc.Verify(_certificates.Root.FromX509Certificate().GetPublicKey());
            Assert.Equal("CN=localhost", bc.SubjectDn.ToString());
            // Verifying with the service's own key must fail, which shows the service certificate
            // is not self-signed.
            Assert.Throws<InvalidKeyException>(() => bc.Verify(bc.GetPublicKey()));
        }

        [Fact]
        public void ValidatorRefusesWrongMarkersAndForeignSigners()
        {
            var validator = TestHost.Container.Resolve<ICertValidator>();
            Assert.True(validator.IsValidQvCert(_certificates.Root, _certificates.Service, CertType.Service));
            Assert.False(validator.IsValidQvCert(_certificates.Root, _certificates.Service, CertType.Client));
            // The client was signed by the root, so naming the service as signer must be refused.
            Assert.False(validator.IsValidQvCert(_certificates.Service, _certificates.Client, CertType.Client));

            var keys = TestCertificates.NewKeys();
            // A null type and ca = true give a self-signed certificate without the marker
            // extension.
            var unmarked = TestHost.Container.Resolve<IOwnedDotNetCertFactory>().Create(
                new BcCertificate(TestCertificates.Make("CN=plain", keys.Public, "CN=plain", keys.Private, null, true)), keys.Private, CertType.Client.GetStoreLocation());
            Assert.Equal(CertType.Illegal, unmarked.GetGarvovexExtensionValue());
            Assert.False(validator.IsValidQvCert(_certificates.Root, unmarked, CertType.Client));
        }

        [Fact]
        public void OldMarkerTextMapsToLegacy()
        {
            var keys = TestCertificates.NewKeys();
            var generator = new Org.BouncyCastle.X509.X509V3CertificateGenerator();
            generator.SetSerialNumber(Org.BouncyCastle.Math.BigInteger.One);
            generator.SetSubjectDN(new Org.BouncyCastle.Asn1.X509.X509Name("CN=old"));
            generator.SetIssuerDN(new Org.BouncyCastle.Asn1.X509.X509Name("CN=old"));
            generator.SetNotBefore(System.DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(System.DateTime.UtcNow.AddDays(1));
            generator.SetPublicKey(keys.Public);
            // The marker here is the old text as a UTF8String, not type.ToExtensionValue().
            generator.AddExtension(CertUtil.QV_CERT_EXTENSION_OID, false, new DerUtf8String(CertUtil.QV_CERT_OLD_EXTENSION_VALUE));
            var cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(
                generator.Generate(new Org.BouncyCastle.Crypto.Operators.Asn1SignatureFactory("SHA256WITHRSA", keys.Private)).GetEncoded());
            Assert.Equal(CertType.Legacy, new DotNetCert(cert).GetGarvovexExtensionValue());
        }
    }
}
