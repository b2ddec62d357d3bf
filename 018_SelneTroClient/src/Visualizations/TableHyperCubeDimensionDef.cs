using Newtonsoft.Json;
using System.Linq;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations {
	/// <summary>
	/// TableHyperCubeDimension class
	/// 
	/// </summary>
	[Garvovex.Engine.PropertiesForAttribute("SelneTro.Client.Visualizations.TableHyperCubeDimension")]
	public class TableHyperCubeDimensionDef : HyperCubeDimensionDef, ITableHyperCubeDimensionDef {

		/// <summary>
		/// Defines the field (qFieldDefs) from which the data of the dimension is retrieved when the dimension is defined inline.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qDef")]
		public TableHyperCubeDimensionqDef Def {
			get { return Get<TableHyperCubeDimensionqDef>("qDef"); }
			set { Set<TableHyperCubeDimensionqDef>("qDef", value); }
		}

        /// <summary>
        /// Starts each dimension with its own qDef instance, so Def is non-null on a new dimension
        /// and dimensions do not share one object.
        /// </summary>
        public TableHyperCubeDimensionDef() {
            Set<TableHyperCubeDimensionqDef>("qDef", new TableHyperCubeDimensionqDef());
        }
    }
}
