/*
 * Runs REST calls against the shared TestHost in two ways: as raw HTTP through WebClient, and
 * through the container's REST client factory. Together they check xrfkey handling, routing,
 * response bodies, audit logging and user headers. One host serves the whole 'Host' collection, so
 * every test here talks to the same running engine and log directory.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using SelneTro.Common.Communication.REST.Client;
using SelneTro.Common.Communication.REST.Server;
using SelneTro.Communication.Communication;
using SelneTro.Common.Exceptions;
using Autofac;
using Xunit;

namespace SelneTro.Common.Tests
{
    [Collection("Host")]
    public class RestTests
    {
        private readonly TestHost _host;

        public RestTests(TestHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Returns the HTTP status of a GET, mapping a WebException that carries an HTTP response
        /// to its status code; a failure with no response, such as a refused connection,
        /// propagates.
        /// </summary>
        private HttpStatusCode Status(string pathAndQuery, string xrfHeader)
        {
            using (var client = new WebClient())
            {
                // A null argument leaves the X-Garvovex-XrfKey header unset, so requests without
                // it can be tested.
                if (xrfHeader != null)
                    client.Headers["X-Garvovex-XrfKey"] = xrfHeader;
                try
                {
                    client.DownloadString(new Uri(_host.BaseUri, pathAndQuery));
                    return HttpStatusCode.OK;
                }
                catch (WebException e) when (e.Response is HttpWebResponse response)
                {
                    return response.StatusCode;
                }
            }
        }

        [Fact]
        public void ServerAnswersOnlyWithMatchingXrfKey()
        {
            // The key in the query and the key in the header must both be present and equal; the
            // third call differs only in its last character.
            Assert.Equal(HttpStatusCode.OK, Status("greeting/x?xrfkey=abcdefgh12345678", "abcdefgh12345678"));
            Assert.NotEqual(HttpStatusCode.OK, Status("greeting/x", null));
            Assert.NotEqual(HttpStatusCode.OK, Status("greeting/x?xrfkey=abcdefgh12345678", "abcdefgh1234567X"));
        }

        [Fact]
        public void BareRootPathIsAnsweredNotFound()
        {
            // The leading slash makes the path absolute, so it replaces the /api/ of the base URI
            // and requests /api with no trailing slash, which matches no route.
            Assert.Equal(HttpStatusCode.NotFound, Status("/api?xrfkey=abcdefgh12345678", "abcdefgh12345678"));
        }

        [Fact]
        public void ClientCallsRouteThroughServer()
        {
            var client = _host.Container.Resolve<IBaseRESTClientFactory>().Create(_host.BaseUri);
            var response = client.Get("greeting/world");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // Greet('world') returns 'hello world', which arrives as a serialized string and is
            // deserialized back.
            Assert.Equal("hello world", client.Deserialize(response.ResponseString, typeof(string)));
            using (var reader = new System.IO.StreamReader(response.ResponseStream))
                Assert.Equal(response.ResponseString, reader.ReadToEnd());
        }

        [Fact]
        public void AuditActivityOfACallGoesToTheLog()
        {
            // Reads the audit activity log with FileShare.ReadWrite, since the logger may still
            // hold the file open, and keeps only the REST log engine rows. Before the first call
            // there may be no file yet, which gives zero rows.
            Func<string[]> rows = () =>
            {
                var files = System.IO.Directory.GetFiles(_host.LogPath, "*_AuditActivityService_*.txt");
                if (files.Length == 0)
                    return new string[0];
                using (var reader = new System.IO.StreamReader(new System.IO.FileStream(files.Single(), System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite)))
                    return reader.ReadToEnd().Split('\n').Where(line => line.Contains("RESTLogEngine")).ToArray();
            };
            var before = rows().Length;
            _host.Container.Resolve<IBaseRESTClientFactory>().Create(_host.BaseUri).Get("greeting/logged");
            var after = rows();
            // Greet carries audit activity logging, so one call adds exactly one row, and the
            // newest row reports HTTP 200.
            Assert.Equal(before + 1, after.Length);
            Assert.Contains("Success (HTTP code: 200)", after.Last());
        }

        [Fact]
        public void ClientReportsUnknownRoute()
        {
            // An unknown route comes back as a 404 response, not an exception, while a POST to a
            // GET-only route throws RESTClientException.
            var client = _host.Container.Resolve<IBaseRESTClientFactory>().CreateAnonymous(_host.BaseUri);
            Assert.Equal(HttpStatusCode.NotFound, client.Get("nothing/here").StatusCode);
            Assert.Throws<RESTClientException>(() => client.Post("greeting/world", "x"));
        }

        [Fact]
        public void TaskResultIsTheResponseBody()
        {
            var client = _host.Container.Resolve<IBaseRESTClientFactory>().Create(_host.BaseUri);
            var response = client.Get("letters/world");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // CountLetters returns a Task<int>; the body holds the task's result, 5 for 'world',
            // not the task itself.
            Assert.Equal(5, client.Deserialize(response.ResponseString, typeof(int)));
        }

        [Fact]
        public void ExtendedUserInfoIsTakenFromServiceAccountsOnly()
        {
            // Builds a call context from a user header and an extended user info header that names
            // DOM\other.
            Func<string, string, ICallContext> contextFor = (userDirectory, userId) =>
            {
                var context = new CallContext();
                new CallContextInitializer(context).Initialize(new NameValueCollection
                {
                    { "X-Garvovex-User", HttpConstants.GenerateUserHeaderValue(userDirectory, userId) },
                    { "X-Garvovex-ExtendedUserInfo", HttpConstants.GenerateExtendedUserInfoHeaderValue("DOM", "other", "Other") }
                });
                return context;
            };
            // A DOM user keeps its own id, while the INTERNAL sa_scheduler account takes the id
            // from the extended info.
            Assert.Equal("me", contextFor("DOM", "me").UserId);
            Assert.Equal("other", contextFor("INTERNAL", "sa_scheduler").UserId);
        }
    }
}
