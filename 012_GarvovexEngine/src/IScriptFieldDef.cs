/*
 * JSON shape pairing a field definition string with a label, keyed qdef and qlabel.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    internal interface IScriptFieldDef
    {
        [JsonProperty(PropertyName = "qdef")]
        string def { get; set; }

        [JsonProperty(PropertyName = "qlabel")]
        string label { get; set; }
    }
}
