/*
 * Joins the members of IJsonParam values into one JSON object text and skips any member whose
 * IsValid is false. Example: members "a":1 and "b":[] give {"a":1, "b":[]}.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace APIConnectorInterfaces
{
    public static class JsonParameterHelper
    {
        public static string Get(IEnumerable<IJsonParam> parameters)
        {
            // A null or empty sequence gives an empty string, but a sequence whose members are all
            // invalid gives "{}".
            if (parameters == null || !parameters.Any())
            {
                return "";
            }
            var s = new StringBuilder();
            s.Append("{");
            foreach (var param in parameters)
            {
                if (param.IsValid)
                {
                    // A length above 1 means a member already follows the opening brace, so a
                    // separator is needed.
                    if (s.Length > 1)
                    {
                        s.Append(", ");
                    }
                    s.Append(param);
                }
            }
            s.Append("}");

            return s.ToString();
        }
    }
}
