using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml;
using APIConnectorInterfaces.Exceptions;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;
using Newtonsoft.Json.Linq;

namespace APIConnectorInterfaces
{
    public static partial class Helpers
    {
        public static partial class Json
        {
            /// <summary>
            /// A new instance on each read, so a caller may change it freely.
            /// </summary>
            public static JsonSerializerSettings JsonDefaultSettings => new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                DateParseHandling = DateParseHandling.None
            };

            public static T FromJson<T>(string json)
            {
                return JsonConvert.DeserializeObject<T>(json, JsonDefaultSettings);
            }

            /// <summary>
            /// For reading a few members of a reply without a class for it.
            /// </summary>
            public static dynamic FromJson(string json)
            {
                return JsonConvert.DeserializeObject(json, JsonDefaultSettings);
            }

            /// <summary>
            /// One line of JSON; escapeNonAscii writes other characters as \uXXXX, as an HTTP
            /// header value (Dropbox-API-Arg) needs.
            /// </summary>
            public static string ToJson(object o, bool escapeNonAscii)
            {
                var settings = JsonDefaultSettings;
                settings.StringEscapeHandling = escapeNonAscii ? StringEscapeHandling.EscapeNonAscii : StringEscapeHandling.Default;
                return JsonConvert.SerializeObject(o, settings);
            }

            public static bool IsJson(string s)
            {
                try
                {
                    ValidateJson(s);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>
            /// Throws a JsonReaderException when s is not one complete JSON object or array.
            /// </summary>
            public static void ValidateJson(string s)
            {
                var token = JToken.Parse(s);
                if (!(token is JContainer))
                {
                    throw new JsonReaderException("JSON must be an object or an array.");
                }
            }

            /// <summary>
            /// Property names become element names: a patcher given by the connector runs first,
            /// then characters that no XML name may hold become "_", leading dots and dashes go
            /// (Dropbox's ".tag" gives "tag") and a name that still cannot start an element gets a
            /// leading "_".
            /// </summary>
            public static XmlDocument JsonToXml(string json, string rootElement, Func<string, string> troublesomeJSONKeyPatcher = null)
            {
                return ToXml(json, rootElement, key =>
                {
                    var name = new string((troublesomeJSONKeyPatcher?.Invoke(key) ?? key).Select(c => XmlConvert.IsNCNameChar(c) ? c : '_').ToArray()).TrimStart('.', '-');
                    return name.Length == 0 || !XmlConvert.IsStartNCNameChar(name[0]) ? "_" + name : name;
                });
            }

            /// <summary>
            /// Like JsonToXml, but names are left to the converter, which encodes them reversibly
            /// (XmlConvert), so RemoveAnyXmlSpecificNaming gives the original names back.
            /// </summary>
            public static XmlDocument JsonToXmlV2(string json, string rootElement)
            {
                return ToXml(json, rootElement, name => name);
            }

            public static string RemoveAnyXmlSpecificNaming(string name)
            {
                return XmlConvert.DecodeName(name);
            }

            private static XmlDocument ToXml(string json, string rootElement, Func<string, string> nameFor)
            {
                var token = JToken.Parse(json);
                Rename(token, nameFor);
                var doc = JsonConvert.DeserializeXmlNode(token.ToString(Formatting.None), rootElement);
                doc.XmlResolver = null;
                return doc;
            }

            private static void Rename(JToken token, Func<string, string> nameFor)
            {
                if (token is JObject obj)
                {
                    foreach (var property in obj.Properties().ToList())
                    {
                        Rename(property.Value, nameFor);
                        var name = nameFor(property.Name);
                        if (name != property.Name)
                        {
                            property.Replace(new JProperty(name, property.Value));
                        }
                    }
                }
                else if (token is JArray array)
                {
                    foreach (var item in array)
                    {
                        Rename(item, nameFor);
                    }
                }
            }

            /// <summary>
            /// A JavaScript string literal, quotes included.
            /// </summary>
            public static string EncodeJsStringStatic(string s)
            {
                return HttpUtility.JavaScriptStringEncode(s, true);
            }

            public static string DataTableToJson(DataTable dt)
            {
                return JsonConvert.SerializeObject(dt);
            }
        }

        public static partial class Xml
        {
            /// <summary>
            /// Drops the characters that XML 1.0 does not allow, surrogate pairs kept.
            /// </summary>
            public static string CleanInvalidXmlChars(string s)
            {
                if (s == null)
                {
                    return null;
                }
                var sb = new StringBuilder(s.Length);
                for (int i = 0; i < s.Length; i++)
                {
                    if (XmlConvert.IsXmlChar(s[i]))
                    {
                        sb.Append(s[i]);
                    }
                    else if (i + 1 < s.Length && XmlConvert.IsXmlSurrogatePair(s[i + 1], s[i]))
                    {
                        sb.Append(s[i]).Append(s[++i]);
                    }
                }
                return sb.ToString();
            }

            /// <summary>
            /// A document that resolves no external entities or DTDs.
            /// </summary>
            public static XmlDocument CreateSafeXmlDocument()
            {
                return new XmlDocument { XmlResolver = null };
            }
        }
    }
}
