/*
 * Reads proxy connection properties into settings and turns them into an IWebProxy for outbound
 * requests. The constructor reads each value once and parses the port text into Port. Validate
 * checks that host and port agree, but GetProxy does not call it, so callers that want those
 * checks must run Validate first. GetProxy prefers a host and port over a full proxy address and
 * falls back to the system default proxy when neither is set. It then applies bypass rules and
 * credentials.
 */
using System;
using System.Net;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Metadata;

namespace Garvovex.Connectors.SFDC.Core
{
    public class ProxySettings
    {
        static ProxySettings()
        {
        }

        private static string GetPropertyValue(IConnectionProperties properties, string propertyName)
        {
            var property = properties.GetConnectionProperty(propertyName);
            return property?.Value;
        }

        public ProxySettings(IConnectionProperties properties)
        {
            Host = GetPropertyValue(properties, "ProxyHost");
            PortString = GetPropertyValue(properties, "ProxyPort");
            // A failed parse leaves Port at 0, which Validate rejects when a host is set; for
            // example "8080" gives 8080 and "abc" gives 0.
            if (int.TryParse(PortString, out var i))
                Port = i;

            Authentication = GetPropertyValue(properties, "ProxyAuthentication");
            UserId = GetPropertyValue(properties, "ProxyUId");
            Password = GetPropertyValue(properties, "ProxyPass");
            Proxy = GetPropertyValue(properties, "Proxy");
            Bypass = GetPropertyValue(properties, "ProxyBypass");
        }

        public string Proxy { get; private set; }
        public string Bypass { get; private set; }
        public string Password { get; private set; }
        public string UserId { get; private set; }
        public string Authentication { get; private set; }
        public string PortString { get; private set; }
        public string Host { get; private set; }
        public int Port { get; private set; }

        public IWebProxy GetProxy()
        {
            WebProxy webProxy;
            bool local = false;

            try
            {
                // Host takes precedence, so the Proxy address is ignored whenever Host is
                // non-empty.
                if (!String.IsNullOrEmpty(Host))
                {
                    webProxy = new WebProxy(Host, Port);
                }
                else if (!String.IsNullOrEmpty(Proxy))
                {
                    webProxy = new WebProxy(Proxy);
                }
                else
                {
                    // Returned as is, so the bypass rules and credentials below are never applied
                    // to the default proxy.
                    return WebRequest.DefaultWebProxy;
                }
            }
            catch (Exception)
            {
                // Any constructor failure, such as an address that cannot be parsed, is rethrown
                // with the value that was used: Host when set, otherwise Proxy.
                var msgProxy = Proxy;
                if (!String.IsNullOrEmpty(Host))
                    msgProxy = Host;

                throw new Exception(string.Format(
                    LocalizationResources.SfdcHelper_GetProxy_Incorrect_proxy_adress,
                    msgProxy));
            }


            // Bypass is rewritten in place, so afterwards the property holds the list without the
            // local marker. Example: "a|<local>|b" turns on local bypass and becomes "a||b", which
            // splits to a and b.
            if (Bypass == null)
            {
                Bypass = String.Empty;
            }
            else if (Bypass.Contains("<local>"))
            {
                local = true;
                Bypass = Bypass.Replace("<local>", "");
            }


            var cred = CredentialCache.DefaultCredentials;
            // Explicit credentials are used only when authentication is "1" and both user and
            // password are non-empty; otherwise the current security context's default credentials
            // apply.
            if ((Authentication != null) && (Authentication.Equals("1")) &&
                !string.IsNullOrEmpty(UserId) && !string.IsNullOrEmpty(Password))
            {
                cred = new NetworkCredential(UserId, Password);
            }

            webProxy.BypassProxyOnLocal = local;
            webProxy.Credentials = cred;

            if (!String.IsNullOrWhiteSpace(Bypass))
            {
                webProxy.BypassList = Bypass.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            }

            return webProxy;
        }

        /// <summary>
        /// The port must be set and parse to a non-zero number when a host is given, and a port
        /// without a host is rejected.
        /// </summary>
        public void Validate()
        {
            if (!string.IsNullOrEmpty(Host))
            {
                if (string.IsNullOrEmpty(PortString))
                {
                    throw new Exception(LocalizationResources.ProxySettings_Validate_Proxy_port_should_be_specified_);
                }

                if (Port == 0)
                {
                    throw new Exception(LocalizationResources.ProxySettings_Validate_Proxy_port_is_not_valid);
                }
            }
            else if (!string.IsNullOrEmpty(PortString))
            {
                throw new Exception(
                    LocalizationResources.ProxySettings_Validate_Proxy_port_should_be_specified_WithHost);
            }
        }
    }
}
