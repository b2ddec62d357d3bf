using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations {
	/// <summary>
	/// TableHyperCubeDimensionq class
	/// 
	/// </summary>
	[Garvovex.Engine.PropertiesForAttribute("SelneTro.Client.Visualizations.TableHyperCubeDimensionq")]
	public class TableHyperCubeDimensionqDef : HyperCubeDimensionqDef, ITableHyperCubeDimensionqDef {

		/// <summary>
		/// Defines the alignment properties of values in the dimension column.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("textAlign")]
		public TextAlignDimension TextAlign {
			// This is the dimension variant; the measure definition uses TextAlignMeasure under
			// the same key.
			get { return Get<TextAlignDimension>("textAlign"); }
			set { Set<TextAlignDimension>("textAlign", value); }
		}

		/// <summary>
		/// Defines the format of the list object.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("representation")]
		public RepresentationDimension Representation {
			get { return Get<RepresentationDimension>("representation"); }
			set { Set<RepresentationDimension>("representation", value); }
		}

        /// <summary>
        /// Gives every definition its own alignment and representation objects, so both getters
        /// return non-null values before anything is assigned.
        /// </summary>
        public TableHyperCubeDimensionqDef() {
            Set<TextAlignDimension>("textAlign", new TextAlignDimension());
            Set<RepresentationDimension>("representation", new RepresentationDimension());
        }
    }
}
