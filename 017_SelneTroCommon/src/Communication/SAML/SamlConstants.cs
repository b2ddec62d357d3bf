/*
 * Shared SAML values: consumer service indices for built metadata, the binding URIs matched when
 * reading locations, and a pattern for bracketed attribute values.
 */
namespace SelneTro.Common.Communication.SAML
{
    using System.Text.RegularExpressions;

    public class SamlConstants
    {
        public const int SSO_HTTP_REDIRECT_ASSERTION_CONSUMER_INDEX = 1;

        public const int SSO_HTTP_POST_ASSERTION_CONSUMER_INDEX = 2;

        public const string HTTP_REDIRECT_BINDING_URI = "urn:oasis:names:tc:SAML:2.0:bindings:HTTP-Redirect";

        public const string HTTP_POST_BINDING_URI = "urn:oasis:names:tc:SAML:2.0:bindings:HTTP-POST";

        /// <summary>
        /// Matches only a value wholly enclosed in square brackets, such as "[x]" or "[]", but not
        /// "a[x]".
        /// </summary>
        public static readonly Regex SAML_ATTRIBUTE_CONSTANT_VALUE_PATTERN
            = new Regex("^\\[.*\\]$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
    }
}
