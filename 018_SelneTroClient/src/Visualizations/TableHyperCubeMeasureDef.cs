using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations {
	/// <summary>
	/// TableHyperCubeMeasure class
	/// 
	/// </summary>
	[Garvovex.Engine.PropertiesForAttribute("SelneTro.Client.Visualizations.TableHyperCubeMeasure")]
	public class TableHyperCubeMeasureDef : HyperCubeMeasureDef, ITableHyperCubeMeasureDef {

		/// <summary>
		/// Defines the calculated expression generating the data for a measure.
		/// 
		/// Only expressions that are in the local chart scope are supported. For example, set analysis, variables, aggregation, and section access are not supported. See Expression syntax for information about the syntax. You can include chart expression properties using dollar sign expansion.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qDef")]
		public TableHyperCubeMeasureqDef Def {
			// Typed as the table variant, so its TextAlign carries the measure alignment defaults.
			get { return Get<TableHyperCubeMeasureqDef>("qDef"); }
			set { Set<TableHyperCubeMeasureqDef>("qDef", value); }
		}

        /// <summary>
        /// Creates a fresh qDef per measure, so Def is non-null on a new instance and measures do
        /// not share alignment settings.
        /// </summary>
        public TableHyperCubeMeasureDef() {
            Set<TableHyperCubeMeasureqDef>("qDef", new TableHyperCubeMeasureqDef());
        }
    }
}
