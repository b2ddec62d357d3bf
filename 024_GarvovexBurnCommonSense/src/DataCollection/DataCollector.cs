/*
 * Keeps a flat map of property names to string values and renders it as JSON. The constructor
 * seeds every string constant of DataCollectionConstants with an empty value, so those names are
 * the only keys RegisterPropertyValue accepts unless forceAdd is set.
 */
using System.Collections.Generic;
using System.Linq;
using Garvovex.Burn.Common.Extensions;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Sense.Constants;
using Newtonsoft.Json;

namespace Garvovex.Burn.Common.Sense.DataCollection
{
    public class DataCollector : IDataCollector
    {
        private Dictionary<string, string> _installerData;

        public DataCollector()
        {
            this._installerData = new Dictionary<string, string>();

            var constantValues = typeof(DataCollectionConstants).GetConstantsValues<string>();

            constantValues.ToList().ForEach(x => this._installerData[x] = string.Empty);
        }

        public void RegisterPropertyValue(string propertyName, string propertyValue, bool forceAdd = false)
        {
            // Unknown names without forceAdd are dropped silently.
            if (_installerData.ContainsKey(propertyName) || forceAdd)
            {
                _installerData[propertyName] = propertyValue;
            }
        }

        public string GetAsJsonStringForDisplay()
        {
            // Display text only: pairs are joined with ",\n", with no braces and no escaping,
            // unlike GetAsJsonString, which escapes through JsonConvert.ToString.
            return string.Join(",\n", _installerData.Select(keyPair => '\"' + keyPair.Key + "\":\"" + keyPair.Value + '\"'));
        }

        public string GetAsJsonString()
        {
            var pairs = string.Join(",", _installerData.Select(keyPair => JsonConvert.ToString(keyPair.Key) + ":" + JsonConvert.ToString(keyPair.Value ?? string.Empty)));
            return $"{'{'}{pairs}{'}'}";
        }
    }
}
