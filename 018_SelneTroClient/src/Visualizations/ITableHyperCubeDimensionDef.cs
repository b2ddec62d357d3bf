/*
 * Table dimension definition whose qDef is narrowed, via new, to the table-specific
 * TableHyperCubeDimensionqDef type.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations;

[PropertiesFor("SelneTro.Client.Visualizations.TableHyperCubeDimension")]
public interface ITableHyperCubeDimensionDef : IHyperCubeDimensionDef
{

    [JsonProperty("qDef")]
    new TableHyperCubeDimensionqDef Def { get; set; }

}
