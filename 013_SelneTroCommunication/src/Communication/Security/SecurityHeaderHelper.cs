/*
 * Provides static helpers that write the user, extended user info, proxy session and security
 * headers into an IHeaderContainer through its indexer. They also parse a single parameter back
 * out of a security header value. The security value is a sequence of "key=value; " fragments
 * produced by Sec. HttpConstants formats the user values and encodes attribute text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelneTro.Communication.Communication.Header;
using SelneTro.Communication.Communication.Proxy;

namespace SelneTro.Communication.Communication.Security
{
    /// <summary>
    /// Writes and reads the X-Garvovex user, session and security headers.
    /// </summary>
    public class SecurityHeaderHelper
    {
        /// <summary>
        /// With a null sessionId, no ProxySession header is written and any existing one is kept.
        /// </summary>
        public static void SetUser(IHeaderContainer injectHeaders, string userDirectory, string userId, string sessionId = null)
        {
            injectHeaders["X-Garvovex-User"] = HttpConstants.GenerateUserHeaderValue(userDirectory, userId);

            if (sessionId != null)
            {
                SetSession(injectHeaders, sessionId);
            }
        }

        public static void SetExtendedUserInfo(IHeaderContainer injectHeaders, string userDirectory, string userId, string userName, IEnumerable<(string,string)> userAttributes = null)
        {
            injectHeaders["X-Garvovex-ExtendedUserInfo"] = HttpConstants.GenerateExtendedUserInfoHeaderValue(userDirectory, userId, userName, userAttributes);
        }

        public static void SetSession(IHeaderContainer injectHeaders, string sessionId)
        {
            injectHeaders["X-Garvovex-ProxySession"] = sessionId;
        }
        
        private static string Sec(string type, string value)
        {
            // A null value drops the fragment entirely, an empty value gives the bare key, and any
            // other value gives key=value; for example, ("OS", "Linux") returns "OS=Linux; " and
            // ("OS", "") returns "OS; ".
            return value == null ? "" : type + (string.IsNullOrEmpty(value) ? string.Empty : "=" + value) + "; ";
        }

        /// <summary>
        /// The enum member's name is used as the key text.
        /// </summary>
        private static string Sec(HttpConstants.SecurityParameter param, string value)
        {
            return Sec(param.ToString(), value);
        }

        public enum LicenseContextEnum
        {
            None,
            ProfessionalAccess,
            AnalyzerAccess,
            UserAccess,
            LoginAccess,
            AnalyzerTimeAccess
        }

        /// <summary>
        /// Builds one X-Garvovex-Security value, always in this order: environment, SecureRequest,
        /// license, context, then user attributes.
        /// </summary>
        public static void SetSecurity(IHeaderContainer injectHeaders, bool isSecureRequest, ProxySubpath? subpath, ProxyRequestType requestType, ClientEnvironmentParameters clientEnvironmentParameters = null, IEnumerable<Tuple<string, string>> userAttributes = null, LicenseContextEnum licenseContext = LicenseContextEnum.None, bool includeSecurityContext=true, string securityContext = null)
        {
            var value = string.Empty;

            // All five environment fields are appended, and fields that are null vanish through
            // Sec.
            if (clientEnvironmentParameters != null)
            {
                value += Sec(HttpConstants.SecurityParameter.OS, clientEnvironmentParameters.Os);
                value += Sec(HttpConstants.SecurityParameter.Device, clientEnvironmentParameters.Device);
                value += Sec(HttpConstants.SecurityParameter.Browser, clientEnvironmentParameters.Browser);
                value += Sec(HttpConstants.SecurityParameter.IP, clientEnvironmentParameters.Ip);
                value += Sec(HttpConstants.SecurityParameter.ClientOsVersion, clientEnvironmentParameters.OsVersion);
            }

            // Written on every call, so the value is never empty.
            value += Sec(HttpConstants.SecurityParameter.SecureRequest, isSecureRequest ? "true" : "false");

            // None adds no fragment; every other member adds its name through GetLicenseContext.
            switch (licenseContext)
            {
                case LicenseContextEnum.None:
                    // Skip licenceContext
                    break;
                default:
                    value += Sec(HttpConstants.SecurityParameter.LicenseContext, GetLicenseContext(licenseContext));
                    break;
            }

            // A non-empty explicit context takes precedence over the subpath; only the exact
            // strings ManagementAccess and AppAccess are written, and any other value writes no
            // Context at all.
            if (!string.IsNullOrEmpty(securityContext))
            {
                if (securityContext.Equals("ManagementAccess") || securityContext.Equals("AppAccess"))
                {
                    value += Sec(HttpConstants.SecurityParameter.Context, securityContext);
                }
            }
            else
            {
                // Content, AppContent and QrsAppContent get no context. For any other subpath, a
                // CentralRepository route gives ManagementAccess and every other route gives
                // AppAccess, including Unknown; a Cors request therefore gives AppAccess.
                if (includeSecurityContext && subpath.HasValue)
                {
                    var routeType = subpath.Value.RouteType(requestType);
                    if (subpath.Value != ProxySubpath.Content && subpath.Value != ProxySubpath.AppContent && subpath.Value != ProxySubpath.QrsAppContent)
                    {
                        value += Sec(HttpConstants.SecurityParameter.Context, routeType == ProxyRouteType.CentralRepository ? "ManagementAccess" : "AppAccess");
                    }
                }
            }

            if (userAttributes != null)
            {
                // Each attribute name and value is encoded and appended in enumeration order,
                // after all the other fragments.
                value = userAttributes.Aggregate(value, (current, ticketAttribute) => current + Sec(HttpConstants.EncodeString(ticketAttribute.Item1), HttpConstants.EncodeString(ticketAttribute.Item2)));
            }

            // TrimEnd removes only the trailing space and keeps the last semicolon, so a bare call
            // yields "SecureRequest=true;".
            injectHeaders["X-Garvovex-Security"] = value.TrimEnd();
        }

        /// <summary>
        /// Returns an empty string, never null, when the header is blank, the key is absent, or the
        /// key has no "=" part.
        /// </summary>
        public static string GetSecurityHeaderValue(string securityHeader, HttpConstants.SecurityParameter securityParameter)
        {
            if (string.IsNullOrWhiteSpace(securityHeader))
            {
                return string.Empty;
            }

            var securityParameterName = securityParameter.ToString();
            // A quick substring check; a name found inside another key still passes, and the loop
            // below then decides.
            if (!securityHeader.Contains(securityParameterName))
            {
                return string.Empty;
            }

            var items = securityHeader.Trim().Split(';');
            foreach (var item in items)
            {
                // Keys are trimmed before comparison. For example, in "SecureRequest=true;
                // OS=Linux;" the item " OS=Linux" matches OS and returns "Linux".
                var keyValue = item.Split('=');
                if (keyValue[0].Trim() == securityParameterName)
                {
                    return keyValue.Length > 1 ? keyValue[1] : string.Empty;
                }
            }

            return string.Empty;
        }

        private static string GetLicenseContext(LicenseContextEnum licenseContext)
        {
            switch (licenseContext)
            {
                case LicenseContextEnum.ProfessionalAccess:
                    return "ProfessionalAccess";
                case LicenseContextEnum.AnalyzerAccess:
                    return "AnalyzerAccess";
                case LicenseContextEnum.UserAccess:
                    return "UserAccess";
                case LicenseContextEnum.LoginAccess:
                    return "LoginAccess";
                case LicenseContextEnum.AnalyzerTimeAccess:
                    return "AnalyzerTimeAccess";
                // None and any undefined value yield null, which Sec turns into no fragment.
                default:
                    return null;
            }
        }
    }
}
