using System;
using System.Collections.Generic;

namespace GarvovexView.Qvx.QvxLibrary
{
    public static class QvxConnection
    {
        /// <summary>
        /// Splits "key=value;key2={a;b}}c}" into pairs. A value in braces may hold ';', with "}}"
        /// standing for '}'. Keys are trimmed; empty parts are skipped. Each pair goes through
        /// addParameter as written, which by default sets the key to the decoded value (a later key wins).
        /// </summary>
        public static Dictionary<string, string> ParseConnectionString(string connectionString, Action<Dictionary<string, string>, string, string> addParameter = null)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            addParameter = addParameter ?? ((dictionary, name, value) => dictionary[name] = Decode(value));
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
                    int start = i++;
                    while (i < connectionString.Length)
                    {
                        if (connectionString[i] == '}')
                        {
                            if (i + 1 < connectionString.Length && connectionString[i + 1] == '}')
                            {
                                i += 2;
                                continue;
                            }
                            i++;
                            break;
                        }
                        i++;
                    }
                    value = connectionString.Substring(start, i - start);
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

        /// <summary>A value in braces holds the text inside, with "}}" standing for '}' (e.g. {a;b}}c} is a;b}c).</summary>
        public static string Decode(string value)
        {
            if (value == null || value.Length < 2 || value[0] != '{' || value[value.Length - 1] != '}')
            {
                return value;
            }
            return value.Substring(1, value.Length - 2).Replace("}}", "}");
        }
    }
}
