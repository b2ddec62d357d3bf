using System;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Web;

namespace SelneTro.ExtendedFramework.Extensions
{
  /// <summary>
  /// Extension methods for NameValueCollection type.
  /// </summary>
  public static class NameValueCollectionExtension
  {
    /// <summary>
    /// Converts content of name value collection into a url encoded query string
    /// </summary>
    /// <param name="queryString">Query string.</param>
    /// <returns>Url encoded query string.</returns>
    [SuppressMessage("Microsoft.Design", "CA1055:UriReturnValuesShouldNotBeStrings")]
    public static string ToUrlEncodedQueryString(this NameValueCollection queryString)
    {           
      // Null or empty collections give an empty string with no "?" prefix.
      if (queryString == null || queryString.Count == 0) return String.Empty;
      var queryStringBuilder = new StringBuilder("?");

      var isFirstParameter = true;
      foreach (var key in queryString.AllKeys)
      {
        if (isFirstParameter) isFirstParameter = false;
        else queryStringBuilder.Append("&");
        // Get joins multiple values for one key with commas into a single value, and the comma is
        // then encoded.
        var value = queryString.Get(key);
        // A null key added to the collection is encoded as an empty string, which gives a bare "&"
        // or "=value".
        queryStringBuilder.Append(HttpUtility.UrlEncode(key));

        // Keys with a null or empty value are written without "=", e.g. "?a=1&flag".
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
