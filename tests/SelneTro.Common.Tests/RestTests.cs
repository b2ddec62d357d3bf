using System;
using System.Net;
using SelneTro.Common.Communication.REST.Client;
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

        private HttpStatusCode Status(string pathAndQuery, string xrfHeader)
        {
            using (var client = new WebClient())
            {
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
            Assert.Equal(HttpStatusCode.OK, Status("greeting/x?xrfkey=abcdefgh12345678", "abcdefgh12345678"));
            Assert.NotEqual(HttpStatusCode.OK, Status("greeting/x", null));
            Assert.NotEqual(HttpStatusCode.OK, Status("greeting/x?xrfkey=abcdefgh12345678", "abcdefgh1234567X"));
        }

        [Fact]
        public void ClientCallsRouteThroughServer()
        {
            var client = _host.Container.Resolve<IBaseRESTClientFactory>().Create(_host.BaseUri);
            var response = client.Get("greeting/world");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("hello world", client.Deserialize(response.ResponseString, typeof(string)));
        }

        [Fact]
        public void ClientReportsUnknownRoute()
        {
            var client = _host.Container.Resolve<IBaseRESTClientFactory>().CreateAnonymous(_host.BaseUri);
            Assert.Equal(HttpStatusCode.NotFound, client.Get("nothing/here").StatusCode);
            Assert.Throws<RESTClientException>(() => client.Post("greeting/world", "x"));
        }
    }
}
