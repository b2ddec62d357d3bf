/*
 * Keeps a pivot table's column widths under the "columnWidths" key of the inherited property
 * store, and serializes them to JSON under that same name.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    [PropertiesFor("SelneTro.Client.Visualizations.PivotTableHyperCube")]
    public class PivotTableHyperCubeDef : VisualizationHyperCubeDef, IPivotTableHyperCubeDef
    {
        [JsonProperty("columnWidths")]
        public IEnumerable<int> ColumnWidths
        {
            get { return Get<IEnumerable<int>>("columnWidths"); }
            set { Set("columnWidths", value); }
        }

        public PivotTableHyperCubeDef()
        {
            // Seeds an empty sequence so that a new definition starts with no widths.
            Set("columnWidths", Enumerable.Empty<int>());
        }
    }
}
