/*
 * Writes the user, session and security headers into a header container and reads single values
 * back out of a security header. SetSecurity joins "name=value; " entries built by Sec in a fixed
 * order: client environment, secure flag, context, then user attributes. GetSecurityHeaderValue
 * splits that text on ';' and '=' to find one entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelneTro.Common.Communication.Header;
using SelneTro.Common.Communication.Proxy;

namespace SelneTro.Common.Communication.Security
{
    public class SecurityHeaderHelper
    {
        public static void SetUser(IHeaderContainer injectHeaders, string userDirectory, string userId, string sessionId = null)
        {
            injectHeaders[HttpConstants.USER_HEADER] = HttpConstants.GenerateUserHeaderValue(userDirectory, userId);

            // Only a null session id is skipped; an empty string is still written.
            if (sessionId != null)
            {
                injectHeaders[HttpConstants.PROXY_SESSION_HEADER] = sessionId;
            }
        }

        #region Security header

        /// <summary>
        /// A null value drops the entry, an empty value writes the name alone, and any other value
        /// gives text like "OS=Win; "; every written entry ends in "; ".
        /// </summary>
        private static string Sec(string type, string value)
        {
            if (value == null) return "";
            return type + (string.IsNullOrEmpty(value) ? string.Empty : "=" + value) + "; ";
        }

        private static string Sec(HttpConstants.SecurityParameter param, string value)
        {
            return Sec(param.ToString(), value);
        }

        public static void SetSecurity(IHeaderContainer injectHeaders, bool isSecureRequest, ProxySubpath? subpath,
            ProxyRequestType requestType, ClientEnvironmentParameters clientEnvironmentParameters = null,
            IEnumerable<Tuple<string, string>> userAttributes = null)
        {
            var security = string.Empty;

            if (clientEnvironmentParameters != null)
            {
                security += Sec(HttpConstants.SecurityParameter.OS, HttpConstants.EncodeString(clientEnvironmentParameters.Os));
                security += Sec(HttpConstants.SecurityParameter.Device, HttpConstants.EncodeString(clientEnvironmentParameters.Device));
                security += Sec(HttpConstants.SecurityParameter.Browser, HttpConstants.EncodeString(clientEnvironmentParameters.Browser));
                security += Sec(HttpConstants.SecurityParameter.IP, HttpConstants.EncodeString(clientEnvironmentParameters.Ip));
                security += Sec(HttpConstants.SecurityParameter.ClientOsVersion, HttpConstants.EncodeString(clientEnvironmentParameters.OsVersion));
                
            }

            // The secure flag is the one entry always present, so with no other inputs the header
            // is "SecureRequest=true; " or "SecureRequest=false; ".
            security += Sec(HttpConstants.SecurityParameter.SecureRequest, isSecureRequest ? "true" : "false");

            if (subpath != null)
            {
                var type = subpath.Value.RouteType(requestType);
                // Central repository routes are marked ManagementAccess, and every other route
                // type is marked AppAccess.
                security += Sec(HttpConstants.SecurityParameter.Context,
                    type == ProxyRouteType.CentralRepository
                        ? HttpConstants.CONTEXT_MANAGEMENT_ACCESS
                        : HttpConstants.CONTEXT_SELNETRO_ACCESS);
            }

            // user attributes
            if (userAttributes != null)
            {
                // Attribute names and values are URL-encoded, so an '=' or ';' inside them cannot
                // split the entry; pairs keep their enumeration order.
                security = userAttributes.Aggregate(security, (current, ticketAttribute)
                    => current + Sec(HttpConstants.EncodeString(ticketAttribute.Item1),
                    HttpConstants.EncodeString(ticketAttribute.Item2)
                        ));
            }

            injectHeaders[HttpConstants.SECURITY_HEADER] = security;
        }

        public static string GetSecurityHeaderValue(string securityHeader, HttpConstants.SecurityParameter securityParameter)
        {
            if (string.IsNullOrWhiteSpace(securityHeader))
            {
                return string.Empty;
            }

            var param = securityParameter.ToString();
            // This is a quick case-sensitive substring test; it can pass on a partial match, which
            // the exact name comparison below then rules out.
            if (!securityHeader.Contains(param))
            {
                return string.Empty;
            }

            var headerData = securityHeader.Trim().Split(';');
            foreach (var stringItem in headerData)
            {
                // For "OS=Win; SecureRequest=true; " and SecureRequest, the pieces are "OS=Win", "
                // SecureRequest=true" and "", and the trimmed name matches, so the decoded "true"
                // is returned.
                var stringData = stringItem.Split('=');
                if (stringData[0].Trim().Equals(param))
                {
                    // An entry written without a value returns an empty string, the same as a
                    // missing entry; only the text between the first and second '=' is used.
                    return stringData.Length > 1 ? HttpConstants.DecodeString(stringData[1]) : string.Empty;
                }
            }
            return string.Empty;
        }

        #endregion
    }
}
