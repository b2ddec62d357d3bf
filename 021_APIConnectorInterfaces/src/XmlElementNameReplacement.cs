using System.Collections.Generic;

namespace APIConnectorInterfaces
{
    /// <summary>
    /// A helper class for element names that are not valid in XML.
    /// This class takes an element name as a value and replaces it
    /// into a more appropriate tag string.
    /// </summary>
    public class XmlElementNameReplacement
    {
        public readonly string Value;
        public readonly string TemporaryReplacement;

        // A list of all the replacements we need to make so that
        // we can convert the element names without any duplicates
        // later down the line when we're building our custom dataset

        private static readonly IList<XmlElementNameReplacement> Replacements = new List<XmlElementNameReplacement>()
            {
                new XmlElementNameReplacement("-", "_dash_"),
                new XmlElementNameReplacement(" ", "_space_"),
                new XmlElementNameReplacement("/", "_slash_"),
                new XmlElementNameReplacement("+", "_plus_"),
                new XmlElementNameReplacement("!", "_exclamation_"),
                new XmlElementNameReplacement("@", "_at_"),
                new XmlElementNameReplacement("'", "_apostrophe_"),
                new XmlElementNameReplacement("`", "_apostrophe2_"),
                new XmlElementNameReplacement("<", "_lessthan_"),
                new XmlElementNameReplacement(">", "_greaterthan_"),
                new XmlElementNameReplacement(",", "_comma_"),
                new XmlElementNameReplacement("?", "_questionmark_"),
                new XmlElementNameReplacement("(", "_openbracket_"),
                new XmlElementNameReplacement(")", "_closebracket_"),
                new XmlElementNameReplacement("*", "_star_")
            };

        // An array that fixes invalid start characters in our string
        private static readonly string[] NUMS = new string[] { "1", "2", "3", "4", "5", "6", "7", "8",
        "9", "0" };

        public XmlElementNameReplacement(string val, string replacement)
        {
            Value = val;
            TemporaryReplacement = replacement;
        }

        public static string FixElementName(string input)
        {
            // Null is not handled here. Empty becomes "_empty_", which RenameRenamedVals turns
            // back into "".
            if (input == "")
            {
                return "_empty_";
            }
            foreach (XmlElementNameReplacement elementNameReplacement in Replacements)
            {
                // Replaced one table entry at a time. "a-b c" becomes "a_dash_b_space_c".
                if (input.IndexOf(elementNameReplacement.Value) > -1)
                {
                    input = input.Replace(elementNameReplacement.Value, elementNameReplacement.TemporaryReplacement);
                }
            }
            // A leading digit gets an "N_" prefix, so "1st" becomes "N_1st". Other invalid start
            // characters are left as they are.
            foreach (string num in NUMS)
            {
                if (input.StartsWith(num))
                {
                    input = "N_" + input;
                    break;
                }
            }

            return input;
        }

        // This should only be called once on the resulting dataset before
        // displaying it as in a Tab column for the final datatable to use
        public static string RenameRenamedVals(string value, bool removeNUnderscorePrefix = false)
        {
            // Undoes FixElementName. Names that already held a token or started with "N_" can't be
            // told apart from escaped ones.
            foreach (XmlElementNameReplacement r in Replacements)
            {
                value = value.Replace(r.TemporaryReplacement, r.Value);
            }

            // Removes "_empty_" anywhere in the value, not only when it is the whole value.
            value = value.Replace("_empty_", "");

            // ReSharper disable once InvertIf
            if (removeNUnderscorePrefix && value.StartsWith("N_"))
            {
                value = value.Remove(0, 2);
            }
            return value;
        }
    }
}
