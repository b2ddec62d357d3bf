using System.Collections.Generic;
using System.Linq;
using System.Text;
using Garvovex.Burn.Common.Extensions;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Sense.Constants;

namespace Garvovex.Burn.Common.Sense.DataCollection
{
    public class DataCollector : IDataCollector
    {
        private Dictionary<string, string> _installerData;

        /// <summary>
        /// Pre-seeds every constant from DataCollectionConstants with an empty value. Only these
        /// keys accept values unless forceAdd is set.
        /// </summary>
        public DataCollector()
        {
            this._installerData = new Dictionary<string, string>();

            var constantValues = typeof(DataCollectionConstants).GetConstantsValues<string>();

            constantValues.ToList().ForEach(x => this._installerData[x] = string.Empty);
        }

        public void RegisterPropertyValue(string propertyName, string propertyValue, bool forceAdd = false)
        {
            // Unknown property names are silently ignored unless forceAdd is true.
            if (_installerData.ContainsKey(propertyName) || forceAdd)
            {
                _installerData[propertyName] = propertyValue;
            }
        }

        public string GetAsJsonStringForDisplay()
        {
            // Keys and values are written verbatim between quotes, one pair per line, for the log.
            return string.Join(",\n", _installerData.Select(keyPair => '\"' + keyPair.Key + "\":\"" + keyPair.Value + '\"'));
        }

        public string GetAsJsonString()
        {
            var aString = string.Join(",", _installerData.Select(keyPair => '\"' + EscapeJson(keyPair.Key) + "\":\"" + EscapeJson(keyPair.Value) + '\"'));
            // Wraps the pairs in braces. For example, two entries give {"a":"1","b":""}.
            return $"{'{'}{aString}{'}'}";
        }

        private static string EscapeJson(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            var sb = new StringBuilder(value.Length);
            foreach (var c in value)
            {
                switch (c)
                {
                    case '\"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
