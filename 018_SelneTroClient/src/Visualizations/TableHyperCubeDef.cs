/*
 * Describes a table visualization's hypercube as three keyed values: column widths, dimensions and
 * measures. Each is read and written through the base class's Get and Set under the same key
 * string that its JsonProperty attribute names. The constructor fills every key with an empty
 * sequence, so a newly built definition carries all three entries before any caller sets them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations {
	/// <summary>
	/// TableHyperCube class
	/// 
	/// </summary>
	[Garvovex.Engine.PropertiesForAttribute("SelneTro.Client.Visualizations.TableHyperCube")]
	public class TableHyperCubeDef : VisualizationHyperCubeDef, ITableHyperCubeDef {

		/// <summary>
		/// Specifies the width of individual columns.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("columnWidths")]
		public System.Collections.Generic.IEnumerable<int> ColumnWidths {
			get { return Get<System.Collections.Generic.IEnumerable<int>>("columnWidths"); }
			set { Set<System.Collections.Generic.IEnumerable<int>>("columnWidths", value); }
		}

		/// <summary>
		/// Definition of dimensions displayed in the visualization.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qDimensions")]
		public System.Collections.Generic.IEnumerable<TableHyperCubeDimensionDef> Dimensions {
			get { return Get<System.Collections.Generic.IEnumerable<TableHyperCubeDimensionDef>>("qDimensions"); }
			set { Set<System.Collections.Generic.IEnumerable<TableHyperCubeDimensionDef>>("qDimensions", value); }
		}

		/// <summary>
		/// Definition of measures displayed in the visualization.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qMeasures")]
		public System.Collections.Generic.IEnumerable<TableHyperCubeMeasureDef> Measures {
			get { return Get<System.Collections.Generic.IEnumerable<TableHyperCubeMeasureDef>>("qMeasures"); }
			set { Set<System.Collections.Generic.IEnumerable<TableHyperCubeMeasureDef>>("qMeasures", value); }
		}

        /// <summary>
        /// Each key string here must match the one its property uses. A mismatched string would
        /// fill a separate entry and leave the property's own key unset. Assigning a property later
        /// replaces the whole sequence, not single items.
        /// </summary>
        public TableHyperCubeDef() {
            Set<System.Collections.Generic.IEnumerable<int>>("columnWidths", Enumerable.Empty<int>());
            Set<System.Collections.Generic.IEnumerable<TableHyperCubeDimensionDef>>("qDimensions", Enumerable.Empty<TableHyperCubeDimensionDef>());
            Set<System.Collections.Generic.IEnumerable<TableHyperCubeMeasureDef>>("qMeasures", Enumerable.Empty<TableHyperCubeMeasureDef>());
        }
    }
}
