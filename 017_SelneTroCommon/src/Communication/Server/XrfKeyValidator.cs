/*
 * Checks the key that guards against cross-site request forgery. A request passes when its xrfkey
 * query argument, whose name is matched ignoring case, is 16 letters or digits and exactly equals
 * the X-Garvovex-XrfKey header. On success, or when washOnly is set, the argument is removed from
 * the request URL.
 */
using System;
using System.Collections.Specialized;
using System.Linq;

namespace SelneTro.Common.Communication.Server
{
    internal class XrfKeyValidator : IXrfKeyValidator
    {
        private const string XRF_KEY_NAME = "xrfkey";
        private const int XRF_KEY_LENGTH = 16;

        public bool ValidateAndWashXrfKey(IHttpListenerContextWrapper context, bool washOnly)
        {
            NameValueCollection queryString = context.Request.QueryString;
            NameValueCollection headers = context.Request.Headers;
            string xrfKeyArgumentName = queryString.AllKeys.FirstOrDefault(key => key != null &&
                                                                                  key.Equals(XRF_KEY_NAME,
                                                                                             StringComparison
                                                                                                 .CurrentCultureIgnoreCase));
            string xrfKeyArgumentValue = xrfKeyArgumentName != null ? queryString[xrfKeyArgumentName] : null;
            string xrfKeyHeaderValue = string.IsNullOrEmpty(headers["X-Garvovex-XrfKey"]) ? string.Empty : headers["X-Garvovex-XrfKey"];

            // washOnly skips validation entirely, so the method always returns true in that mode.
            if (washOnly || (IsValidXrf(xrfKeyArgumentValue) && xrfKeyArgumentValue == xrfKeyHeaderValue))
            {
                context.Request.Url = new Uri(WashXrf(xrfKeyArgumentName, xrfKeyArgumentValue, context.Request.Url.AbsoluteUri));
                return true;
            }

            return false;
        }

        private static bool IsValidXrf(string xrf)
        {
            // char.IsLetterOrDigit accepts any Unicode letter or digit, not only ASCII ones.
            return !string.IsNullOrEmpty(xrf) && xrf.Length == XRF_KEY_LENGTH &&
                   xrf.All(char.IsLetterOrDigit);
        }

        private static string WashXrf(string xrfKeyArgumentName, string xrfKeyArgumentValue, string url)
        {
            if (string.IsNullOrEmpty(xrfKeyArgumentName))
            {
                return url;
            }
            return url.Replace(xrfKeyArgumentName + "=" + xrfKeyArgumentValue, "").Replace("&&", "&").Replace("?&", "?")
                      .TrimEnd('&', '?');
        }
    }
}
