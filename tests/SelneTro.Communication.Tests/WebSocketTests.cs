using System;
using System.Net;
using System.Threading.Tasks;
using SelneTro.Communication.Communication;
using SelneTro.Communication.Communication.WebSocketProtocol;
using Autofac;
using Xunit;

namespace SelneTro.Communication.Tests
{
    /// <summary>
    /// Being in the "Certificates" collection puts the certificates in the in-memory stores for the
    /// TLS test. It also keeps this class from running in parallel with CertificateTests.
    /// </summary>
    [Collection("Certificates")]
    public class WebSocketTests
    {
        [Fact]
        public void PlainClientAndServerExchangeMessages()
        {
            var connected = new TaskCompletionSource<IServerWebSocketSession>();
            var listener = TestHost.StartEchoServer(TestHost.Factory, TestHost.PlainServerConfiguration(), connected);
            try
            {
                var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                var client = TestHost.Await(TestHost.ConnectAsync(TestHost.Factory, new Uri("ws://127.0.0.1:" + port + "/"),
                    TestHost.Factory.SecurityConfigurator.OpenDirectConnectionToPersonalEdition()));
                var server = TestHost.Await(connected.Task);
                // The client asks for /app/{session name} and carries the URL-encoded original URI
                // in reloaduri. The path is lower-cased because the hex digits may be either case.
                Assert.Equal("/app/app1?reloaduri=ws%3a%2f%2f127.0.0.1%3a" + port + "%2f", server.RequestHeaders.Path.ToLowerInvariant());
                Assert.Equal("app1", server.RequestHeaders["X-Garvovex-Session"]);

                // The subscription is set before sending so that the echo cannot be missed.
                var reply = TestHost.ReceiveAsync(client);
                client.SendAsync("hello");
                Assert.Equal("echo:hello", TestHost.Await(reply));
                client.Dispose();
            }
            finally
            {
                // Stopping in finally frees the port even when an assertion fails.
                listener.Stop();
            }
        }
    
        [Fact]
        public void TlsServiceClientAndServerExchangeMessages()
        {
            var connected = new TaskCompletionSource<IServerWebSocketSession>();
            var factory = TestHost.TlsContainer.Resolve<IWebSocketFactory>();
            var listener = TestHost.StartEchoServer(factory, factory.SecurityConfigurator.ReceiveFromService(), connected);
            try
            {
                var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                // The host must be localhost, the DNS name in the service certificate.
                var client = TestHost.Await(TestHost.ConnectAsync(factory, new Uri("wss://localhost:" + port + "/"),
                    factory.SecurityConfigurator.OpenAsService(SelneTroService.Engine)));
                var server = TestHost.Await(connected.Task);
                Assert.Equal("UserDirectory=INTERNAL; UserId=sa_engine", server.RequestHeaders["X-Garvovex-User"]);

                var reply = TestHost.ReceiveAsync(client);
                client.SendAsync("over tls");
                Assert.Equal("echo:over tls", TestHost.Await(reply));
                client.Dispose();
            }
            finally
            {
                listener.Stop();
            }
        }
    
        [Fact]
        public void RejectedUpgradeFailsTheClientAndRawFrameLengthsParse()
        {
            var listener = TestHost.StartEchoServer(TestHost.Factory, TestHost.PlainServerConfiguration(), null,
                headers => new WebSocketUpgradeValidatorResult { Ok = false, StatusCode = 403, ErrorMessage = "no" });
            try
            {
                var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                // A 403 from the validator fails the client. Await wraps the error in an
                // AggregateException.
                var error = Assert.Throws<AggregateException>(() => TestHost.Await(TestHost.ConnectAsync(TestHost.Factory, new Uri("ws://127.0.0.1:" + port + "/"),
                    TestHost.Factory.SecurityConfigurator.OpenDirectConnectionToPersonalEdition())));
                Assert.Equal(CommunicationErrorType.WebSocketConnectionNotAccepted, Assert.IsType<GeneralCommunicationException>(error.InnerException).CommunicationError);
            }
            finally
            {
                listener.Stop();
            }

            // Extended payload lengths of RFC 6455 are big-endian.
            Assert.Equal(0x1234, new byte[] { 0xFF, 0x12, 0x34 }.Parse16BitHeaderLength(1));
            Assert.Equal(0x0102030405060708, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }.Parse64BitHeaderLength(0));
        }
    
        [Fact]
        public void AMaskedCloseFrameCarriesItsCodeAndReasonMaskedFromTheFirstByte()
        {
            // GoingAway is close code 1001, that is 0x03E9, which comes first in the payload.
            var frame = new Frame(WebSocketCloseCode.GoingAway, true, System.Text.Encoding.UTF8.GetBytes("bye"));
            Frame.MaskPayload(frame);
            var bytes = frame.FrameBytes;

            // RFC 6455: the whole payload, close code included, is masked with the key from its first byte on.
            var key = new[] { bytes[2], bytes[3], bytes[4], bytes[5] };
            var data = new byte[bytes.Length - 6];
            for (var i = 0; i < data.Length; i++)
                data[i] = (byte)(bytes[6 + i] ^ key[i % 4]);
            Assert.Equal(new byte[] { 0x03, 0xE9, (byte)'b', (byte)'y', (byte)'e' }, data);
        }

        [Fact]
        public void HandshakeWithTooManyHeaderLinesIsRefused()
        {
            var configuration = TestHost.PlainServerConfiguration();
            // The client's handshake has more than four header lines, so the server must refuse
            // it.
            configuration.ParseConfig.MaxHeaderLines = 4;
            var serverError = new TaskCompletionSource<Exception>();
            var listener = TestHost.StartEchoServer(TestHost.Factory, configuration, null, null, serverError);
            try
            {
                var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                // The client's own outcome is not awaited; the test checks only the server's
                // error.
                TestHost.ConnectAsync(TestHost.Factory, new Uri("ws://127.0.0.1:" + port + "/"), TestHost.Factory.SecurityConfigurator.OpenDirectConnectionToPersonalEdition());
                var error = Assert.IsType<GeneralCommunicationException>(TestHost.Await(serverError.Task));
                Assert.Equal(CommunicationErrorType.HttpHeaderTooLarge, error.CommunicationError);
                // 431 is "Request Header Fields Too Large".
                Assert.Equal(431, error.HttpErrorCode);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
