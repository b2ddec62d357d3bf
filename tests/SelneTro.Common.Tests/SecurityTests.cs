/*
 * Checks certificate validation, string and key encryption, log checksums and signatures, SAML
 * metadata, triggers and timers, using the shared TestHost container and its root and client
 * certificates. Most objects are resolved from the container. CompleteCertValidator is built by
 * hand, because the container's ICertValidator is the always-true MemoryCertValidator. Trigger and
 * timer tests wait on signals with timeouts, so a missing callback fails the wait instead of
 * hanging.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Autofac;
using SelneTro.Common.Communication.SAML;
using SelneTro.Common.Security.Certificates;
using SelneTro.Common.Security.Cryptography;
using SelneTro.Common.Security.Logging;
using SelneTro.Common.Timers;
using SelneTro.Common.Triggers;
using SelneTro.Communication.Log;
using SelneTro.Communication.Security;
using SelneTro.Communication.Security.Certificates;
using SelneTro.Logging;
using Xunit;

namespace SelneTro.Common.Tests
{
    [Collection("Host")]
    public class SecurityTests
    {
        private readonly TestHost _host;

        public SecurityTests(TestHost host)
        {
            _host = host;
        }

        [Fact]
        public void CompleteCertValidatorChecksSignerAndType()
        {
            var c = _host.Container;
            // Built from the container's dependencies rather than resolved as ICertValidator, so
            // the real signer and type checks run.
            var validator = new CompleteCertValidator(c.Resolve<ICommLogManager>(), c.Resolve<ICertSetup>(), c.Resolve<CertUtil>(), c.Resolve<ISecretsKeyValidator>());
            // The client certificate is signed by the root, so it passes only as a Client and only
            // with the root as signer.
            Assert.True(validator.IsValidQvCert(_host.Root, _host.Client, CertType.Client));
            Assert.False(validator.IsValidQvCert(_host.Root, _host.Client, CertType.Service));
            Assert.False(validator.IsValidQvCert(_host.Client, _host.Client, CertType.Client));
        }

        [Fact]
        public void EncryptedStringRoundTripsUnderItsKeyOnly()
        {
            // Each call of the factory makes a new one-time key from a password, and a key from
            // the same password decrypts what another such key encrypted.
            var newKey = _host.Container.Resolve<Func<string, IOneTimeKey>>();
            var key = newKey("password one");
            var encrypted = new EncryptedString(key, "the secret");
            // The stored bytes differ from the plain UTF-8 text.
            Assert.NotEqual(Encoding.UTF8.GetBytes("the secret"), encrypted.Bytes);
            Assert.Equal("the secret", EncryptedString.SecretFromString(newKey("password one"), encrypted.StringRepresentation()).Decrypt());
            // A key from another password either throws, which Try turns into null, or yields
            // other text; either way the result is not the secret.
            Assert.NotEqual("the secret", Try(() => new EncryptedString(newKey("password two"), encrypted.Bytes).Decrypt()));
        }

        [Fact]
        public void KeysOfValidCipherNamesRoundTrip()
        {
            var utils = _host.Container.Resolve<SecretsUtilities>();
            // Each cipher name is parsed into a CipherAlgorithm, and a key for it must decrypt its
            // own output back to the plain text.
            foreach (var name in new[] { "RC4", "DESEDE-168/CBC/PKCS7" })
            {
                var key = new CryptoKey(utils, new CipherAlgorithm(name));
                Assert.Equal("the secret", key.Decrypt(key.Encrypt("the secret")));
            }
        }

        /// <summary>
        /// Swallows any exception and returns null, so a failed decryption counts as a wrong
        /// result.
        /// </summary>
        private static string Try(Func<string> decrypt)
        {
            try { return decrypt(); } catch (Exception) { return null; }
        }

        [Fact]
        public void LogAlgorithmsChecksumAndSign()
        {
            var c = _host.Container;
            // Resolved before the algorithm factories are used; the returned instance is not kept.
            c.Resolve<ISetupLogFileSecurityAlgorithms>();
            var row = Encoding.UTF8.GetBytes("a log row");
            using (var sha1 = SHA1.Create())
                Assert.Equal(sha1.ComputeHash(row), c.Resolve<Func<string, ILoggingChecksumAlgortihm>>()("SHA-1").Digest(row));
            // AES in SIC mode with no padding and a 256-bit size, with a 32-byte key and a 16-byte
            // IV; the 32 bytes match the 256 bits.
            var parameters = new LoggingDigesterParameters(new CipherAlgorithm(CipherName.AES, SelneTro.Common.Security.Cryptography.CipherMode.SIC, CipherPadding.None, 256), "SHA-1", new byte[32], new byte[16]);
            var sign = c.Resolve<Func<LoggingDigesterParameters, ILoggingSignatureAlgortihm>>();
            // Two signers built from the same parameters give the same digest for a row, and a
            // different row gives a different digest.
            Assert.Equal(sign(parameters).Digest(row), sign(parameters).Digest(row));
            Assert.NotEqual(sign(parameters).Digest(row), sign(parameters).Digest(Encoding.UTF8.GetBytes("another row")));
        }

        [Fact]
        public void SpMetadataIsBuiltValidatedAndReadBack()
        {
            var factory = _host.Container.Resolve<IEntityDescriptorFactory>();
            var built = factory.CreateSpEntityDescriptor("urn:test:sp", "https://sp.test", _host.Root.MicrosoftCertificate, new RequestedAttribute[0], true);
            var document = new XmlDocument();
            // The metadata element is imported into a new document so that it can be validated and
            // serialized as a whole.
            document.AppendChild(document.ImportNode(built.ToXml(), true));
            Assert.True(_host.Container.Resolve<ISamlValidatorFactory>().Create().Validate(document));

            var read = factory.Create(document.OuterXml, true);
            Assert.Equal("urn:test:sp", read.EntityId);
            Assert.Equal("https://sp.test/samlauthn/", read.HttpPostLocation);
            Assert.Equal("https://sp.test/samlauthn/slo/", read.HttpRedirectLocationSingleLogout);
            Assert.Equal(_host.Root.Thumbprint, read.SigningCertificates.Single().Thumbprint);

            // Without the entityID attribute the document no longer validates, and a fresh
            // validator reports why through Errors.
            document.DocumentElement.RemoveAttribute("entityID");
            var validator = _host.Container.Resolve<ISamlValidatorFactory>().Create();
            Assert.False(validator.Validate(document));
            Assert.NotEmpty(validator.Errors());
        }

        [Fact]
        public void TriggersFireTheirActions()
        {
            // The semaphore counts each firing, so every later wait needs a new release.
            var fired = new SemaphoreSlim(0);
            var trigger = _host.Container.Resolve<AsyncTrigger>();
            trigger.RegisterAction(() => fired.Release());
            // Trig returns true while the trigger is enabled, and the action runs asynchronously,
            // so the test waits for it; once disabled, Trig returns false.
            Assert.True(trigger.Trig());
            Assert.True(fired.Wait(5000));
            trigger.Enabled = false;
            Assert.False(trigger.Trig());

            using (var interval = new IntervalTrigger(CancellationToken.None, TimeSpan.FromMilliseconds(20), _host.Container.Resolve<IQSLogManager>()))
            {
                interval.RegisterAction(() => fired.Release());
                // Two successful waits need two firings of the 20 ms interval trigger.
                Assert.True(fired.Wait(5000) && fired.Wait(5000));
            }
        }

        [Fact]
        public void IntervalTriggerWithACancelledTokenNeverFires()
        {
            var fired = new ManualResetEventSlim();
            // The token is already cancelled, so the trigger never fires within the 500 ms wait.
            using (var interval = new IntervalTrigger(new CancellationToken(true), TimeSpan.FromMilliseconds(20), _host.Container.Resolve<IQSLogManager>()))
            {
                interval.RegisterAction(() => fired.Set());
                Assert.False(fired.Wait(500));
            }
        }

        [Fact]
        public void PublicKeyIsTakenFromAPublicOnlyCertificate()
        {
            var crypto = _host.Container.Resolve<ICryptoSupport>();
            // A certificate rebuilt from RawData carries only the public part, yet GetPublicKey
            // returns the same key as the full client certificate.
            var publicOnly = new DotNetCert(new System.Security.Cryptography.X509Certificates.X509Certificate2(_host.Client.MicrosoftCertificate.RawData));
            Assert.False(publicOnly.HasPrivateKey);
            Assert.Equal(_host.Client.PublicKey, crypto.GetPublicKey(publicOnly));
        }

        [Fact]
        public void TimeoutWithACancelledTokenNeverRuns()
        {
            var ran = new ManualResetEventSlim();
            var cancelled = new ManualResetEventSlim();
            // A due time of 50 ms and a period of -1 ms, meaning no repeat. The token is already
            // cancelled, so the cancellation callback runs and the action never does.
            using (new WrappedTimer(new WrappedTimerParameters(TimeSpan.FromMilliseconds(50), TimeSpan.FromMilliseconds(-1), () => ran.Set(), new CancellationToken(true), () => cancelled.Set())))
            {
                _host.Container.Resolve<IOneShotTimer>().Timeout(() => ran.Set(), TimeSpan.FromMilliseconds(50), new CancellationToken(true));
                // The cancellation callback has already run by the time this check is reached.
                Assert.True(cancelled.IsSet);
                Assert.False(ran.Wait(1000));
            }
        }

        [Fact]
        public void TimerDisposedWhileItsCancellationRunsDoesNotHang()
        {
            var cancellation = new CancellationTokenSource();
            var cancelling = new ManualResetEventSlim();
            WrappedTimer timer = null;
            // timer is declared first so the cancellation callback can refer to it. Both times are
            // -1 ms, so the timer never ticks on its own.
            timer = new WrappedTimer(new WrappedTimerParameters(TimeSpan.FromMilliseconds(-1), TimeSpan.FromMilliseconds(-1), () => { }, cancellation.Token, () =>
            {
                cancelling.Set();
                Thread.Sleep(200);
                timer.Change(TimeSpan.FromMilliseconds(-1), TimeSpan.FromMilliseconds(-1));
            }));
            // Cancels on another thread; the callback signals, then keeps running for 200 ms and
            // calls Change while Dispose is invoked below.
            Task.Run(() => cancellation.Cancel());
            cancelling.Wait();
            // Dispose must return within 5 seconds even though the cancellation callback is still
            // using the timer.
            Assert.True(Task.Run(() => timer.Dispose()).Wait(5000));
        }
    }
}
