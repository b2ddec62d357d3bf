/*
 * Pairs a field name with a table name, serialized under the JSON keys qFieldName and qTableName.
 */
using Newtonsoft.Json;
#pragma warning disable 1591

namespace Garvovex.Engine
{
    [ValueClass]
    public interface IFieldOrColumn
    {
        [JsonProperty("qFieldName")]
        string FieldName { get; set; }

        [JsonProperty("qTableName")]
        string TableName { get; set; }
    }
}
