/*
 * Validates a complete header block held in one string and returns its fields as a
 * NameValueCollection. The block is split into fields at line breaks not followed by a tab or
 * space, so folded continuation lines stay with their field, and blank pieces are skipped. Each
 * field is split at its first colon. The first field whose name is illegal, whose name repeats
 * (ignoring case), or whose value holds illegal characters throws HttpHeaderParserException.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Text.RegularExpressions;

namespace SelneTro.Communication.Communication.Header
{
    public class HttpHeaderParser : IHttpHeaderParser
    {
        public NameValueCollection Parse(string headerString, bool strictCrlf = true)
        {
            var nameValueCollection = new NameValueCollection();
            if (string.IsNullOrWhiteSpace(headerString))
            {
                // Null, empty or whitespace-only input gives an empty collection, not an
                // exception.
                return nameValueCollection;
            }
            var headers = SplitHeaders(headerString, strictCrlf);

            foreach (var header in headers.Where(header => header.Length > 0))
            {     
                var colon = header.IndexOf(':');
                if (colon < 0)
                {
                    throw new HttpHeaderParserException("All message headers must contain a colon.");
                }
                var name = header.Substring(0, colon);
                // The value keeps its leading space and any folded line breaks exactly as sent, so
                // "A: 1\r\n 2" stores " 1\r\n 2".
                var value = header.Substring(colon + 1, header.Length - (colon + 1));

                if (!IsFieldNameValid(name))
                {
                    throw new HttpHeaderParserException("Illegal format of field-name " + name + " in message header.");
                }

                // The duplicate check ignores case, so "Host" followed by "HOST" throws, even
                // though names are otherwise kept as written.
                if (nameValueCollection.AllKeys.Contains(name, StringComparer.OrdinalIgnoreCase))
                {
                    throw new HttpHeaderParserException(name + " exists several times.");
                }

                if (!IsFieldValueValid(value))
                {
                    throw new HttpHeaderParserException("Illegal format of field-value " + value + " in message header.");
                }

                nameValueCollection.Add(name, value);
            }
            return nameValueCollection;
        }


        /// <summary>
        /// Checks for valid encoded HTTP Header data as described by RFC 2616 [2.1 Basic Rules]
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private bool IsFieldValueValid(string str)
        {
            // Folding breaks, spaces and tabs are removed before the check, so only the remaining
            // characters must be printable ASCII or separators.
            str = str.Replace("\r\n", string.Empty);
            str = str.Replace(" ", string.Empty);
            str = str.Replace("\t", string.Empty);
            // Non-ASCII characters such as 'é' fail; the vertical tab passes because it is in the
            // separator list, even though it is a control character.
            return str.All(t => IsAscii(t) && !IsCtl(t) || IsSeparators(t));
        }

        /// <summary>
        /// Check for valid encoded HTTP field names as described by RFC 2616 [4.2 Message Headers]
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsFieldNameValid(string str)
        {
            // A name containing a space, a colon or any other separator fails, so "Content Type"
            // is rejected.
            return !string.IsNullOrEmpty(str) && str.All(t => IsAscii(t) && !IsCtl(t) && !IsSeparators(t));
        }

        private static readonly char[] _separators = { '(', ')', '<', '>', '@', ',', ';', ':', '\\', '"', '/', '[', ']', '?', '=', '{', '}', ' ', '\x0B' };

        /// <summary>
        /// Splits headers by separator followed by header colon
        /// </summary>
        /// <param name="s"></param>
        /// <param name="strictCrlf">Allow some some headers to be without crlf</param>
        /// <returns></returns>
        private static string[] SplitHeaders(string s, bool strictCrlf)
        {
            // Non-strict mode also splits on a bare LF; the lookahead keeps a break that is
            // followed by a tab or space inside the current field.
            var separator = (strictCrlf ? @"\r\n" : @"[\r]?\n") + "(?![\\t| ])";
            return Regex.Split(s, separator);
        }

        private static bool IsAscii(char myChar)
        {
            return myChar <= 127;
        }

        private static bool IsCtl(char myChar)
        {
            return myChar <= 31 || myChar == 127;
        }

        private static bool IsSeparators(char myChar)
        {
            return _separators.Contains(myChar);
        }
    }
}
