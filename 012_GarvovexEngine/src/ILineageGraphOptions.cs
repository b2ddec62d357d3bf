/*
 * Value-class contract for a lineage graph type, serialized as JSON key qType.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public interface ILineageGraphOptions
    {
       [JsonProperty("qType")]
       LineageGraphType Type { get; set; }
    }
}
