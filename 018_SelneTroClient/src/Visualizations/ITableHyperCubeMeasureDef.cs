/*
 * Table measure definition whose qDef is narrowed, via new, to the table-specific
 * TableHyperCubeMeasureqDef type.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations;

[PropertiesFor("SelneTro.Client.Visualizations.TableHyperCubeMeasure")]
public interface ITableHyperCubeMeasureDef : IHyperCubeMeasureDef
{

    [JsonProperty("qDef")]
    new TableHyperCubeMeasureqDef Def { get; set; }

}
