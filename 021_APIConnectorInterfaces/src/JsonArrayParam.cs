/*
 * Builds one JSON member text of the form "key":[...] from a comma-separated string or a list of
 * strings, ready for JsonParameterHelper to join into an object. Both constructors reduce their
 * input to one comma-separated string and pass it through ToJsonArray, which quotes each non-blank
 * item.
 */
using System.Collections.Generic;
using System.Text;

namespace APIConnectorInterfaces
{
    public class JsonArrayParam : IJsonParam
    {
        private readonly string _param;

        public bool IsValid => !string.IsNullOrEmpty(_param);

        public JsonArrayParam(string paramKey, string paramValue)
        {
            // A null or empty value leaves _param empty, so IsValid is false and the member is
            // skipped. The list constructor has no such check: an empty list gives "key":[]
            // instead.
            if (string.IsNullOrEmpty(paramValue))
            {
                _param = string.Empty;
            }
            else
            {
                _param = "\"" + paramKey + "\":" + ToJsonArray(paramValue);
            }
        }

        private string ToJsonArray(string paramValues)
        {
            if (paramValues == null)
            {
                return "[]";
            }

            paramValues = paramValues.Trim();

            if (paramValues == string.Empty)
            {
                return "[]";
            }

            var s = new StringBuilder();
            s.Append("[");
            // Example: " a, ,b " trims to "a, ,b" and splits into "a", " " and "b". The blank item
            // trims to empty and is dropped, giving ["a", "b"].
            foreach (var value in paramValues.Split(new[] { "," }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                var trimmed = value.Trim();
                if (trimmed.Length > 0)
                {
                    if (s.Length > 1)
                    {
                        s.Append(", ");
                    }
                    s.Append("\"");
                    // Backslashes are doubled before quotes are escaped, so the backslash added in
                    // front of a quote is not doubled again.
                    s.Append(trimmed.Replace("\\", "\\\\").Replace("\"", "\\\""));
                    s.Append("\"");
                }
            }
            s.Append("]");

            return s.ToString();
        }

        public JsonArrayParam(string paramKey, IEnumerable<string> paramValues)
        {
            // The list is joined with commas first, so an item that itself contains a comma ends
            // up as separate array items.
            _param = "\"" + paramKey + "\":" + ToJsonArray(string.Join(",", paramValues));
        }

        public override string ToString()
        {
            return _param;
        }
    }
}
