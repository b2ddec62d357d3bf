using System;
using System.Collections.Generic;
using System.Text;

namespace GarvovexView.Qvx.QvxLibrary
{
    public static class QvxConnection
    {
        /// <summary>
        /// Splits "key=value;key2={a;b}}c}" into pairs. A value in braces may hold ';', with "}}"
        /// standing for '}'. Keys are trimmed; empty parts are skipped. Each pair goes through
        /// addParameter, which by default sets the key (a later key wins).
        /// </summary>
        public static Dictionary<string, string> ParseConnectionString(string connectionString, Action<Dictionary<string, string>, string, string> addParameter = null)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            addParameter = addParameter ?? ((dictionary, name, value) => dictionary[name] = value);
            if (string.IsNullOrEmpty(connectionString)) return result;

            int i = 0;
            while (i < connectionString.Length)
            {
                int equals = connectionString.IndexOf('=', i);
                int semicolon = connectionString.IndexOf(';', i);
                if (equals < 0 || (semicolon >= 0 && semicolon < equals))
                {
                    // A part without '=' carries no value and is skipped.
                    if (semicolon < 0) break;
                    i = semicolon + 1;
                    continue;
                }
                var name = connectionString.Substring(i, equals - i).Trim();
                i = equals + 1;
                string value;
                if (i < connectionString.Length && connectionString[i] == '{')
                {
                    var builder = new StringBuilder();
                    i++;
                    while (i < connectionString.Length)
                    {
                        if (connectionString[i] == '}')
                        {
                            if (i + 1 < connectionString.Length && connectionString[i + 1] == '}')
                            {
                                builder.Append('}');
                                i += 2;
                                continue;
                            }
                            i++;
                            break;
                        }
                        builder.Append(connectionString[i++]);
                    }
                    value = builder.ToString();
                    int end = connectionString.IndexOf(';', i);
                    i = end < 0 ? connectionString.Length : end + 1;
                }
                else
                {
                    int end = connectionString.IndexOf(';', i);
                    value = end < 0 ? connectionString.Substring(i) : connectionString.Substring(i, end - i);
                    i = end < 0 ? connectionString.Length : end + 1;
                }
                if (name.Length > 0) addParameter(result, name, value);
            }
            return result;
        }
    }
}
