using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using Autofac;
using Garvovex.Printing.Sense.Logging.Http;
using SelneTro.Logging;
using Xunit;

namespace Garvovex.Printing.Sense.Logging.Tests
{
    public class HttpLogEngineTests
    {
        /// <summary>
        /// A fresh folder for each run, so log files left by earlier runs cannot satisfy AuditLog.
        /// </summary>
        private static readonly string LogPath = Path.Combine(Path.GetTempPath(), "printing-logging-tests", Guid.NewGuid().ToString("N"));

        /// <summary>The HTTP log engine of the printing service's logging container, writing under LogPath.</summary>
        private static HttpLogEngine Engine()
        {
            Directory.CreateDirectory(LogPath);
            // The path is set before the engine is resolved and used, so its log files land under
            // LogPath.
            GlobalLoggingContainer.Instance.Resolve<IQSLogManager>().SetLogFilePath(LogPath);
            return GlobalLoggingContainer.Instance.Resolve<HttpLogEngine>();
        }

        /// <summary>The audit log once it holds the text (the appender writes on its own thread).</summary>
        private static string AuditLog(string text, string facility = "Audit")
        {
            var log = string.Empty;
            // Polls at most 50 × 100 ms = 5 s. After that it returns the last text it read, so the
            // assertion fails instead of the test hanging.
            for (var i = 0; i < 50 && !log.Contains(text); i++)
            {
                Thread.Sleep(100);
                // Only the first file matching "*_<facility>_*.txt" anywhere under LogPath is
                // read.
                var file = Directory.GetFiles(LogPath, "*_" + facility + "_*.txt", SearchOption.AllDirectories).FirstOrDefault();
                if (file != null)
                    using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                        log = reader.ReadToEnd();
            }
            return log;
        }

        [Fact]
        public void AuditedRequestsAreLoggedWithTheirOutcomeAndUnwrappedErrorUnlessTheyLogThemselves()
        {
            var engine = Engine();
            var request = new HttpRequestMessage(HttpMethod.Post, "http://127.0.0.1/printing/report");
            var audited = new LogActionFilterAttribute { AuditActivityLog = true };

            // The second call has ManualLogging set, so the engine must not log it. The third call
            // wraps the real error in a TargetInvocationException.
            engine.LogHandledRequest(audited, request, new HttpResponseMessage(HttpStatusCode.OK), null);
            engine.LogHandledRequest(new LogActionFilterAttribute { AuditActivityLog = true, ManualLogging = true }, request,
                new HttpResponseMessage(HttpStatusCode.BadRequest), new InvalidOperationException("manual"));
            engine.LogHandledRequest(audited, request, new HttpResponseMessage(HttpStatusCode.BadRequest),
                new TargetInvocationException(new InvalidOperationException("template missing")));

            // Waits for the third entry's text.
            var log = AuditLog("template missing");
            Assert.Contains("Success (HTTP code: OK)", log);
            // The inner exception's message is logged, not the wrapper's.
            Assert.Contains(" template missing (HTTP code: BadRequest)", log);
            Assert.DoesNotContain("manual", log);
        }

        [Fact]
        public void SecurityAuditedRequestWithoutAKnownClientAddressIsLogged()
        {
            // The request carries no remote endpoint, so the client address is unknown, yet the
            // entry must still reach the AuditSecurity log.
            Engine().LogHandledRequest(new LogActionFilterAttribute { AuditSecurityLog = true },
                new HttpRequestMessage(HttpMethod.Delete, "http://127.0.0.1/printing/template"),
                new HttpResponseMessage(HttpStatusCode.OK), null);

            Assert.Contains("Success (HTTP code: OK)", AuditLog("Success", "AuditSecurity"));
        }

        [Fact]
        public void ClientAddressOfASelfHostedRequestIsItsRemoteEndpoint()
        {
            var request = new HttpRequestMessage();
            // A self-hosted request carries its remote endpoint under this property's Name key. A
            // request without it yields null, not an exception.
            request.Properties[System.ServiceModel.Channels.RemoteEndpointMessageProperty.Name] = new System.ServiceModel.Channels.RemoteEndpointMessageProperty("10.1.2.3", 5000);

            Assert.Equal(IPAddress.Parse("10.1.2.3"), HttpLogEngine.GetClientIpAddress(request));
            Assert.Null(HttpLogEngine.GetClientIpAddress(new HttpRequestMessage()));
        }
    }
}
