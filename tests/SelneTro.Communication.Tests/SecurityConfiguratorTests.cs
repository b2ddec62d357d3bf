using System;
using SelneTro.Communication.Communication;
using SelneTro.Communication.Communication.Security;
using Xunit;

namespace SelneTro.Communication.Tests
{
    public class SecurityConfiguratorTests
    {
        /// <summary>
        /// This comes from the machine-store container, not the TLS one.
        /// </summary>
        private static ISecurityConfigurator Configurator => TestHost.Factory.SecurityConfigurator;

        [Fact]
        public void EachWayOfOpeningSetsItsHeadersTransportAndRoute()
        {
            var direct = Configurator.OpenDirectConnectionAs("Dir", "User", "ps1", "pkg");
            // The directory is upper-cased and the user id lower-cased in the header.
            Assert.Equal("UserDirectory=DIR; UserId=user", direct.HeadersToInject["X-Garvovex-User"]);
            Assert.Equal("ps1", direct.HeadersToInject["X-Garvovex-ProxySession"]);
            // With only a package given, the trace is that name followed by three empty
            // colon-separated fields.
            Assert.Equal("pkg:::", direct.HeadersToInject["X-Garvovex-Trace"]);
            Assert.Equal(SslConnection.FullSsl, direct.SslConnection);
            Assert.False(direct.ViaProxy);

            var personal = Configurator.OpenDirectConnectionToPersonalEdition();
            Assert.Equal(SslConnection.NoSsl, personal.SslConnection);
            // The personal edition injects no headers at all and uses no TLS.
            Assert.Equal(0, personal.HeadersToInject.Count);

            var staticHeader = Configurator.OpenAsStaticHeaderUserViaProxy("joe", "X-My-User", proxyUsesSsl: false);
            Assert.Equal("joe", staticHeader.HeadersToInject["X-My-User"]);
            // Origin follows the proxy's scheme: http here because proxyUsesSsl is false, https by
            // default as in the session case below.
            Assert.Equal("http://localhost", staticHeader.HeadersToInject["Origin"]);
            Assert.Equal(SslConnection.NoSsl, staticHeader.SslConnection);
            Assert.True(staticHeader.ViaProxy);
            // Static-header and anonymous connections do not follow redirects; NTLM ones do.
            Assert.False(staticHeader.HandleRedirect);

            var session = Configurator.OpenAsExistingSessionViaProxy("abc");
            Assert.Equal("X-Garvovex-Session=abc", session.CookieValue);
            Assert.Equal("https://localhost", session.HeadersToInject["Origin"]);

            var anonymous = Configurator.OpenAsAnonymousUserViaProxy();
            Assert.True(anonymous.ViaProxy);
            Assert.False(anonymous.HandleRedirect);
            Assert.True(Configurator.OpenAsNtlmUserViaProxy().HandleRedirect);

            var service = Configurator.OpenAsService(SelneTroService.Printing);
            // Service users sit in the INTERNAL directory with the id "sa_" plus the lower-cased
            // service name.
            Assert.Equal("UserDirectory=INTERNAL; UserId=sa_printing", service.HeadersToInject["X-Garvovex-User"]);
            Assert.Contains("SecureRequest=true;", service.HeadersToInject["X-Garvovex-Security"]);
            Assert.Equal(SslConnection.FullSsl, Configurator.ReceiveFromService().SslConnection);
        }

        [Fact]
        public void IllegalUserIdsAndSessionsAreRefused()
        {
            // A user id holding a directory part with a backslash is refused, and so is an empty
            // header name.
            Assert.Throws<ArgumentException>(() => Configurator.OpenAsStaticHeaderUserViaProxy(@"DIR\joe"));
            Assert.Throws<ArgumentException>(() => Configurator.OpenAsStaticHeaderUserViaProxy("joe", ""));
            // A whitespace-only session id and an empty cookie name are both refused.
            Assert.Throws<ArgumentException>(() => Configurator.OpenAsExistingSessionViaProxy(" "));
            Assert.Throws<ArgumentException>(() => Configurator.OpenAsExistingSessionViaProxy("abc", cookieHeaderName: ""));
        }
    }
}
