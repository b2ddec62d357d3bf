/*
 * Client-side security settings on top of `SecurityConfiguration`. The route decides the proxy and
 * redirect flags, and credentials and certificate options are fixed at construction. A received
 * Set-Cookie value is validated and reduced to the cookie pair kept in `CookieValue`.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using SelneTro.Communication.Communication.WebSocketProtocol;

namespace SelneTro.Communication.Communication.Security
{
    public class ClientSecurityConfiguration : SecurityConfiguration
    {
        private readonly WebSocketRoute _route;
        private string _setCookie;
        private string _cookieValue;

        public ClientSecurityConfiguration(
            Header.IHttpRequestHeaders headers,
            SslConnection sslConnection,
            WebSocketRoute route,
            NetworkCredential loginCredential = null,
            bool certificateValidation = true,
            X509Certificate2Collection certificateCollection = null)
            : base(headers, sslConnection)
        {
            _route = route;
            LoginCredential = loginCredential;
            CertificateCollection = certificateCollection;
            CertificateValidation = certificateValidation;
        }

        public string CookieValue
        {
            get { return _cookieValue; }
            set
            {
                // Null is allowed and clears the value. A non-null value must contain at least one
                // non-whitespace character, otherwise a `FormatException` is thrown.
                if (value != null && String.IsNullOrWhiteSpace(value))
                {
                    throw new FormatException("<CookieValue> cannot be empty or only whitespace");
                }
                _cookieValue = value;
            }
        }

        public string SetCookie
        {
            get { return _setCookie; }
            set
            {
                // Keeps the text before the first ";", e.g. "sid=abc; Path=/" gives "sid=abc".
                // Without a ";", the whole value is used. A pair without "=" throws before either
                // field changes, and null clears both fields.
                string cookieValue = null;
                if (value != null)
                {
                    int li = value.IndexOf(";", StringComparison.Ordinal);
                    if (li == -1)
                    {
                        li = value.Length;
                    }
                    cookieValue = value.Substring(0, li);
                    if (cookieValue.IndexOf("=", StringComparison.Ordinal) == -1)
                    {
                        throw new FormatException("Incorrect cookie format: " + value);
                    }
                }
                CookieValue = cookieValue;
                _setCookie = value;
            }
        }

        public bool HandleRedirect
        {
            // True only for `FollowProxyRedirect`.
            get { return _route == WebSocketRoute.FollowProxyRedirect; }
        }

        public bool ViaProxy
        {
            // Any route other than `Direct` counts as going through a proxy.
            get { return _route != WebSocketRoute.Direct; }
        }

        /// <summary>
        /// These three are read-only after construction and visible only inside the assembly.
        /// </summary>
        internal NetworkCredential LoginCredential { get; private set; }
        internal X509Certificate2Collection CertificateCollection { get; private set; }
        internal bool CertificateValidation { get; private set; }


    }
}
