using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using SelneTro.Communication.Communication;
using Xunit;

namespace SelneTro.JsonRpc.Tests
{
    public class RpcConnectionTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own peer.
        /// </summary>
        private readonly JsonRpcPeer _peer = new JsonRpcPeer();

        private async Task<RpcConnection> ConnectAsync()
        {
            var location = Location.FromUri(_peer.Uri);
            await location.AsDirectConnectionToPersonalEditionAsync();
            return new RpcConnection(location, Session.Random);
        }

        /// <summary>
        /// Polls for up to 100 × 50 ms ≈ 5 s, then asserts, so a condition that never holds fails
        /// the test instead of hanging it.
        /// </summary>
        private static async Task Until(Func<bool> condition)
        {
            for (var i = 0; i < 100 && !condition(); i++)
            {
                await Task.Delay(50);
            }
            Assert.True(condition());
        }

        [Fact]
        public async Task SendAsync_MatchesResponsesToRequests_AndFaultsOnErrors()
        {
            using (var connection = await ConnectAsync())
            {
                var response = await connection.SendAsync<Response>(new Request(1, "GetDocList", "x"));
                Assert.Equal("GetDocList!", response.Result<string>("qReturn"));
                var call = _peer.Calls.Single();
                Assert.Equal("2.0", (string)call["jsonrpc"]);
                // The first Request argument becomes "handle", and the rest are sent as the params
                // array.
                Assert.Equal(1, (int)call["handle"]);
                Assert.Equal("x", (string)call["params"][0]);

                // The default handler appends "!", so "Len!" has length 4.
                Assert.Equal(4, await connection.SendAsync(new Request(1, "Len"), r => r.Result<string>("qReturn").Length));

                _peer.Handler = c => new { jsonrpc = "2.0", id = c["id"], error = new { code = 2, message = "bad", parameter = "x" } };
                var exception = await Assert.ThrowsAsync<MethodInvocationException>(() => connection.SendAsync(new Request(1, "Fail")));
                Assert.Equal(2, exception.InvocationError.Code);
                // All three calls share one upgrade, so the connection is reused.
                Assert.Single(_peer.Upgrades);
            }
        }

        [Theory]
        [InlineData("personal")]
        [InlineData("anonymous")]
        [InlineData("ntlm")]
        [InlineData("header")]
        [InlineData("session")]
        [InlineData("direct")]
        [InlineData("service")]
        public async Task FromUri_OpensWithTheLoginMode(string mode)
        {
            // Only ntlm gets the login notice. The client then requests /login and follows the
            // redirect back, so the peer records 3 upgrades.
            _peer.RequireLogin = mode == "ntlm";
            var location = Location.FromUri(_peer.Uri.ToString());
            location.VirtualProxyPath = "vp";
            location.CustomUserHeaders["X-Custom"] = "c1";
            location.CustomUserUrlParameters["reloadUri"] = "r1";
            switch (mode)
            {
                case "personal": await location.AsDirectConnectionToPersonalEditionAsync(); break;
                case "anonymous": await location.AsAnonymousUserViaProxyAsync(false); break;
                case "ntlm": await location.AsNtlmUserViaProxyAsync(false); break;
                case "header": await location.AsStaticHeaderUserViaProxyAsync("jdoe", null, false); break;
                case "session": await location.AsExistingSessionViaProxyAsync("abc", "X-Sess", false); break;
                case "direct": await location.AsDirectConnectionAsync("DIR", "user", false, false); break;
                case "service": await location.AsServiceAsync(SelneTroService.Engine, false, false); break;
            }

            var container = location.GetWebSocketSessionContainer(Session.Random);
            var result = await container.OpenAsync(m => { }, e => { }, default);
            container.Close();
            var upgrade = _peer.Upgrades.First();

            // These modes start a TLS handshake, which the peer records as "TLS" before closing,
            // so opening fails.
            if (mode == "direct" || mode == "service")
            {
                Assert.Equal(WebSocketConnectionResults.Failed, result);
                Assert.Equal("TLS", upgrade);
                return;
            }

            Assert.Equal(WebSocketConnectionResults.Connected, result);
            // The path comes from VirtualProxyPath plus "/app/" and the custom URL parameter. The
            // trailing space ends the request target.
            Assert.StartsWith("GET /vp/app/?reloadUri=r1 ", upgrade);
            Assert.Contains("X-Custom: c1", upgrade);
            Assert.Equal(mode == "ntlm" ? 3 : 1, _peer.Upgrades.Count);
            // 1 % Count reads index 0 when only one upgrade exists. With ntlm, index 1 is the
            // /login request.
            Assert.Equal(mode == "ntlm", _peer.Upgrades.ElementAt(1 % _peer.Upgrades.Count).StartsWith("GET /login "));
            // Only the personal mode sends no Origin header.
            Assert.Equal(mode != "personal", upgrade.Contains("Origin: http://127.0.0.1"));
            Assert.Equal(mode == "header", upgrade.Contains("X-Garvovex-User: jdoe"));
            Assert.Equal(mode == "session", upgrade.Contains("X-Sess=abc"));
        }

        [Fact]
        public async Task SendAsync_RetriesTheConnection_ThenFails()
        {
            // The first two connections are dropped. The call succeeds only if RetryCountLimit
            // allows at least two retries.
            _peer.RejectFirst = 2;
            using (var connection = await ConnectAsync())
            {
                await connection.SendAsync(new Request(1, "Retry"));
                Assert.Single(_peer.Calls);
            }

            var port = _peer.Port;
            // With the peer stopped, every attempt fails. The count is the first attempt plus
            // RetryCountLimit retries.
            _peer.Dispose();
            using (var connection = await ConnectAsync())
            {
                var exception = await Assert.ThrowsAsync<CommunicationErrorException>(() => connection.SendAsync(new Request(1, "Gone")));
                Assert.Contains($"after {RpcConnection.RetryCountLimit + 1} attempts", exception.Message);
            }
        }

        [Fact]
        public async Task SendAsync_WhenTheServerDoesNotUpgrade_TimesOut()
        {
            _peer.NeverUpgrade = true;
            var timeout = RpcConnection.Timeout;
            // Timeout is static and shared by every connection, so it is restored in finally.
            RpcConnection.Timeout = 200;
            try
            {
                using (var connection = await ConnectAsync())
                {
                    var exception = await Assert.ThrowsAsync<CommunicationErrorException>(() => connection.SendAsync(new Request(1, "Slow")));
                    Assert.IsType<TimeoutException>(exception.InnerException);
                }
            }
            finally
            {
                RpcConnection.Timeout = timeout;
            }
        }

        [Fact]
        public async Task Dispose_WhileTheServerDoesNotUpgrade_FailsThePendingCall()
        {
            _peer.NeverUpgrade = true;
            var connection = await ConnectAsync();
            var pending = connection.SendAsync(new Request(1, "Slow"));
            // Waiting for the recorded upgrade makes Dispose hit a call that is waiting for the
            // upgrade response.
            await Until(() => _peer.Upgrades.Count == 1);

            connection.Dispose();

            // The 5 s delay separates a pending call that ends from one that hangs.
            Assert.Same(pending, await Task.WhenAny(pending, Task.Delay(5000)));
            await Assert.ThrowsAnyAsync<Exception>(() => pending);
        }

        [Fact]
        public async Task PushMessages_AreRaised_AndSessionNoticesCloseTheConnection()
        {
            using (var connection = await ConnectAsync())
            {
                var pushes = new ConcurrentQueue<PushMessageEventArgs>();
                var errors = new ConcurrentQueue<Exception>();
                var closings = 0;
                connection.PushMessageEvent += (s, e) => pushes.Enqueue(e);
                connection.CommunicationErrorEvent += (s, e) => errors.Enqueue(e.Exception);
                connection.ConnectionClosingEvent += (s, e) => closings++;
                await connection.SendAsync(new Request(-1, "Open"));

                // OnSessionClosed is raised as a push only. Errors stay empty and the connection
                // stays open.
                _peer.Push(new { jsonrpc = "2.0", method = "OnSessionClosed" });
                _peer.Push(new { jsonrpc = "2.0", change = new[] { 3 } });
                await Until(() => pushes.Count == 2);
                Assert.Equal(3, (int)pushes.Last().Message["change"][0]);
                Assert.Empty(errors);

                var answering = _peer.Handler;
                _peer.Handler = call => null;
                var pending = connection.SendAsync(new Request(1, "Unanswered"));
                await Until(() => _peer.Calls.Count == 2);
                // This notice fails the pending call with a "Name [Severity]: message" text,
                // raises the same exception as a CommunicationErrorEvent, closes the connection,
                // and is still raised as the third push.
                _peer.Push(new { jsonrpc = "2.0", method = "OnSessionTimedOut", @params = new { severity = "fatal", message = "timed out" } });

                var exception = await Assert.ThrowsAnyAsync<Exception>(() => pending);
                Assert.Equal("SessionTimedOut [Fatal]: timed out", exception.Message);
                Assert.Same(exception, errors.Single());
                await Until(() => closings == 1 && pushes.Count == 3);

                _peer.Handler = answering;
                // The next call reconnects, which makes a second upgrade.
                await connection.SendAsync(new Request(1, "Again"));
                Assert.Equal(2, _peer.Upgrades.Count);
            }
        }

        [Fact]
        public async Task ClosingTheConnection_FailsPendingCalls()
        {
            var connection = await ConnectAsync();
            var closings = 0;
            connection.ConnectionClosingEvent += (s, e) => closings++;
            _peer.Handler = call => null;

            var pending = connection.SendAsync(new Request(1, "Unanswered"));
            await Until(() => _peer.Calls.Count == 1);
            // A server close frame fails the pending call and raises ConnectionClosingEvent once.
            _peer.SendClose();
            await Assert.ThrowsAnyAsync<Exception>(() => pending);
            await Until(() => closings == 1);

            // After the server close, the next call opens a new connection.
            pending = connection.SendAsync(new Request(1, "Unanswered"));
            await Until(() => _peer.Calls.Count == 2);
            connection.Dispose();
            // Disposing with a call pending faults it with ObjectDisposedException and raises
            // closing a second time.
            await Assert.ThrowsAsync<ObjectDisposedException>(() => pending);
            await Until(() => closings == 2);
        }

        public void Dispose() => _peer.Dispose();
    }
}
