using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.OAuth;
using GarvovexView.Qvx.QvxLibrary;
using GarvovexView.Qvx.QvxLibrary.Services;
using Xunit;

namespace Garvovex.Connectors.SDK.Common.Tests
{
    public class OAuthTests
    {
        [Fact]
        public void CodeIsExchangedForTokensAndTokenErrorsReachTheUser()
        {
            // Port 0 makes the OS pick a free port. The listener is stopped so HttpListener can
            // bind that number.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            var server = Task.Run(() =>
            {
                // The server answers exactly two token requests, the good code and the used one;
                // server.Wait below fails if fewer arrive.
                for (int i = 0; i < 2; i++)
                {
                    var context = http.GetContext();
                    var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
                    // client_secret contains '&', so it only matches if the helper form-encodes
                    // the body.
                    bool good = form["grant_type"] == "authorization_code" && form["code"] == "good" && form["client_id"] == "cid"
                        && form["client_secret"] == "s&cret" && form["redirect_uri"] == DefaultOAuthHelper<OAuthTokenServerResponse, OAuthTokenError>.OutOfBandRedirectUrl;
                    var body = Encoding.UTF8.GetBytes(good
                        ? "{\"access_token\":\"AT\",\"refresh_token\":\"RT\",\"expires_in\":3600}"
                        : "{\"error\":\"invalid_grant\",\"error_description\":\"Bad code\"}");
                    // A mismatch answers 400 with an OAuth error body, which GetToken must turn
                    // into a UserNotificationException.
                    context.Response.StatusCode = good ? 200 : 400;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });

            var helper = new DefaultOAuthHelper<OAuthTokenServerResponse, OAuthTokenError>(new InMemoryCachingService(), new OauthResponseHandler<OAuthTokenServerResponse, OAuthTokenError>());
            var settings = new OAuthServer { AuthorizeUrl = "http://127.0.0.1:" + port + "/authorize", TokenUrl = "http://127.0.0.1:" + port + "/token", ClientId = "cid", ClientSecret = "s&cret" };
            try
            {
                // The authorize URL carries the out-of-band redirect URI percent-encoded and
                // leaves out the client secret.
                Assert.Equal("http://127.0.0.1:" + port + "/authorize?response_type=code&client_id=cid&redirect_uri=urn%3Aietf%3Awg%3Aoauth%3A2.0%3Aoob",
                    helper.GetAuthorizeUrl(settings, EngineCallContext.UnavailableEngineCallContext));

                var response = helper.GetToken(settings, "good", EngineCallContext.UnavailableEngineCallContext);
                Assert.Equal("AT", response.AccessToken);
                var client = helper.BuildOAuthClientResponse(response);
                // The refresh token is handed out only in encrypted form, and DecryptToken must
                // give back the original.
                Assert.NotEqual("RT", client.EncryptedRefreshToken);
                Assert.Equal("RT", helper.DecryptToken(client.EncryptedRefreshToken));

                var error = Assert.Throws<UserNotificationException>(() => helper.GetToken(settings, "used", EngineCallContext.UnavailableEngineCallContext));
                // The message is built as "error: error_description".
                Assert.Equal("invalid_grant: Bad code", error.Message);
                Assert.True(server.Wait(5000));
            }
            finally
            {
                // Closing in finally frees the port even when an assertion fails.
                http.Close();
            }
        }
    }
}
