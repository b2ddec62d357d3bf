/*
 * Removes characters that XML does not allow, in two forms. SanitizeForXmlDocument drops raw
 * characters that XmlConvert.IsXmlChar rejects, and SanitiseForGarvovex deletes numeric character
 * references to control characters. The reference pattern is built once in the static constructor
 * and compiled.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace APIConnectorInterfaces
{
    public class XmlSanitiser
    {
        private static readonly Regex _removeInvalidCharsRegEx;

        static XmlSanitiser()
        {
            var constructedRegex = new System.Text.StringBuilder("&#(");

            // Covers code points 0 to 31 except tab (9), line feed (10) and carriage return (13),
            // which XML allows. Each one is listed in decimal and as x plus lower-case hex, e.g.
            // 31 adds |31|x1f.
            for (var character = 0; character <= 31; character++)
            {
                if (character != 9 && character != 10 && character != 13)
                {
                    constructedRegex.Append("|");
                    constructedRegex.Append(character);
                    constructedRegex.Append("|x");
                    constructedRegex.Append(character.ToString("x"));
                }
            }

            // The closing semicolon is required, so &#11; is matched whole by the 11 alternative
            // and is not cut short at 1.
            constructedRegex.Append(");");

            // IgnoreCase lets "&#X1F;" and "&#x1f;" both match.
            _removeInvalidCharsRegEx = new Regex(constructedRegex.ToString(), RegexOptions.IgnoreCase | RegexOptions.Compiled);
        }

        public static string SanitizeForXmlDocument(string xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException(nameof(xml));
            }

            // This strips raw characters that XML does not allow. It does not touch character
            // references, which SanitiseForGarvovex handles.
            return new string(xml.Where(XmlConvert.IsXmlChar).ToArray());
        }

        public static string SanitiseForGarvovex(string input)
        {
            // Example: "a&#x1F;b&#10;" becomes "ab&#10;", because 10 is not in the pattern. A null
            // input throws ArgumentNullException from Regex.Replace.
            input = _removeInvalidCharsRegEx.Replace(input, "");
            return input;
        }
    }
}
