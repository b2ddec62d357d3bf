/*
 * Mutable implementation of ILineageGraphOptions, serialized through Newtonsoft.Json under qType.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class LineageGraphOptions : ILineageGraphOptions
    {
        /// <summary>
        /// Type reads LINEAGE_GRAPH_ALL until assigned, including after deserializing JSON lacking
        /// qType.
        /// </summary>
        private LineageGraphType _type = LineageGraphType.LINEAGE_GRAPH_ALL;

        [JsonProperty("qType")]
        public LineageGraphType Type
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}
