/*
 * JSON shape for a number format, keyed by q-prefixed lowercase names, combining a FieldAttrType
 * with two integer settings and three string settings.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    internal interface IScriptFormatDef
    {
        [JsonProperty(PropertyName = "qtype")]
        FieldAttrType type { get; set; }

        [JsonProperty(PropertyName = "qndec")]
        int ndec { get; set; }

        /// <summary>
        /// useThou is an int, not a bool, so it serializes as a number.
        /// </summary>
        [JsonProperty(PropertyName = "quseThou")]
        int useThou { get; set; }

        [JsonProperty(PropertyName = "qfmt")]
        string fmt { get; set; }

        [JsonProperty(PropertyName = "qdec")]
        string dec { get; set; }

        [JsonProperty(PropertyName = "qthou")]
        string thou { get; set; }
    }
}
