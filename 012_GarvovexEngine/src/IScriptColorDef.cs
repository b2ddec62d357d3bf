/*
 * JSON shape pairing a color string with an index, serialized as qcolor and qindex.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    internal interface IScriptColorDef
    {
        [JsonProperty(PropertyName = "qcolor")]
        string color { get; set; }

        [JsonProperty(PropertyName = "qindex")]
        int index { get; set; }
    }
}
