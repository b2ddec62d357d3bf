/*
 * Carries one lineage graph type option, serialized under the JSON key qType and defaulting to
 * LINEAGE_GRAPH_ALL.
 */
using System;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class LineageGraphOptionsInternal : ILineageGraphOptionsInternal
    {
        [JsonProperty("qType")]
        public LineageGraphType Type { get; set; } = LineageGraphType.LINEAGE_GRAPH_ALL;
    }
}
