/*
 * String helpers for joining URL segments, building an encoded query string from "key=value&..."
 * text, and formatting nullable dates for the RFC3339 standard.
 */
using System;

namespace APIConnectorInterfaces
{
    public static class ConnectorHelpers
    {
        public static readonly string ParameterDelimiter = "&";

        public static string ConcatenateUrls(string urlPart1, string urlPart2)
        {
            // Trailing slashes are stripped from both parts and leading slashes from the second,
            // so exactly one slash joins them: "a/b/" and "/c" give "a/b/c". A null first part
            // gives "/c".
            return CleanupUrl(urlPart1) + "/" + CleanupUrl(urlPart2, true);
        }

        public static string CleanupUrl(string url, bool removeLeadingSlash = false)
        {
            // Null becomes an empty string, so the concatenation above never fails on a null
            // segment.
            if (url == null) return string.Empty;

            url = url.Trim();

            if (removeLeadingSlash)
            {
                while (url.StartsWith("/"))
                {
                    url = url.Substring(1, url.Length - 1);
                }
            }

            // Every trailing slash is removed after trimming, so "x//" becomes "x".
            while (url.EndsWith("/"))
            {
                url = url.Substring(0, url.Length - 1);
            }

            return url;
        }


        public static string BuildParameterString(string parameters)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(parameters))
            {
                parameters = parameters.Trim();
                string[] splittedParameters =
                    parameters.Split(new[] {ParameterDelimiter}, StringSplitOptions.RemoveEmptyEntries);
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach (string splittedParameter in splittedParameters)
                {
                    // Only exact two-piece pairs are kept. "a=b=c", "a=" and "=b" are dropped
                    // silently because splitting with RemoveEmptyEntries does not give two pieces.
                    string[] keyValue = splittedParameter.Split(new[] {"="}, StringSplitOptions.RemoveEmptyEntries);
                    if (keyValue.Length == 2)
                    {
                        string key = Helpers.Web.UrlEncode(keyValue[0]);
                        string val = Helpers.Web.UrlEncode(keyValue[1]);
                        if (sb.Length > 0)
                            sb.Append("&");
                        sb.Append(key);
                        sb.Append("=");
                        sb.Append(val);
                    }
                }

                // Non-empty input always yields a leading "?", even when no pair survives: "foo"
                // gives "?".
                result = "?" + sb.ToString();
            }

            return result;
        }

        // Represent DateTime value according to RFC3339
        public static string ToRFC3339DateTime(DateTime? dateTime)
        {
            // A missing value gives null rather than an empty string.
            if (!dateTime.HasValue)
                return null;

            // Utc serialization mode writes the value with a trailing "Z" designator.
            return System.Xml.XmlConvert.ToString(dateTime.Value, System.Xml.XmlDateTimeSerializationMode.Utc);
        }
    }
}
