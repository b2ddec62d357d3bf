/*
 * JSON shape for a dimension definition, keyed by the lowercase member names prefixed with q; it
 * nests one ScriptColorDef for coloring and a list of ScriptFieldDef entries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Garvovex.Engine
{
    [ValueClass]
    internal interface IScriptDimensionDef
    {
        [JsonProperty(PropertyName = "qid")]
        string id { get; set; }

        [JsonProperty(PropertyName = "qdescription")]
        string description { get; set; }

        [JsonProperty(PropertyName = "qtags")]
        IEnumerable<string> tags { get; set; }

        [JsonProperty(PropertyName = "qlabelExpression")]
        string labelExpression { get; set; }

        [JsonProperty(PropertyName = "qcoloring")]
        ScriptColorDef coloring { get; set; }

        [JsonProperty(PropertyName = "qgrouping")]
        string grouping { get; set; }

        /// <summary>
        /// A dimension may carry several field entries, each a definition with its label.
        /// </summary>
        [JsonProperty(PropertyName = "qfields")]
        IEnumerable<ScriptFieldDef> fields { get; set; }
    }
}
