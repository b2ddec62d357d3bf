/*
 * Builds a URL query string from a NameValueCollection. It returns an empty string for null or
 * empty input and otherwise a string starting with "?".
 */
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Web;

namespace SelneTro.Communication
{
    internal static class NameValueCollectionExtension
    {
        [SuppressMessage("Microsoft.Design", "CA1055:UriReturnValuesShouldNotBeStrings")]
        public static string ToUrlEncodedQueryString(this NameValueCollection queryString)
        {
            if (queryString == null || queryString.Count == 0)
            {
                return string.Empty;
            }

            var queryStringBuilder = new StringBuilder("?");
            bool isFirstKey = true;
            foreach (var key in queryString.AllKeys)
            {
                if (isFirstKey)
                {
                    isFirstKey = false;
                }
                else
                {
                    queryStringBuilder.Append("&");
                }

                // Get joins several values under one key with commas, so they become one encoded
                // value.
                var value = queryString.Get(key);

                queryStringBuilder.Append(HttpUtility.UrlEncode(key));
                // Keys with null or empty values are written without "=". For example, {a:"1 2",
                // b:""} gives "?a=1+2&b", because UrlEncode turns spaces into "+".
                if (!string.IsNullOrEmpty(value))
                {
                    queryStringBuilder.Append("=");
                    queryStringBuilder.Append(HttpUtility.UrlEncode(value));
                }
            }

            return queryStringBuilder.ToString();
        }
    }
}
