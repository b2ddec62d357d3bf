using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations {
	/// <summary>
	/// TableHyperCubeMeasureq class
	/// 
	/// </summary>
	[Garvovex.Engine.PropertiesForAttribute("SelneTro.Client.Visualizations.TableHyperCubeMeasureq")]
	public class TableHyperCubeMeasureqDef : HyperCubeMeasureqDef, ITableHyperCubeMeasureqDef {

		/// <summary>
		/// Defines the alignment properties of values in the measure column.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("textAlign")]
		public TextAlignMeasure TextAlign {
			get { return Get<TextAlignMeasure>("textAlign"); }
			set { Set<TextAlignMeasure>("textAlign", value); }
		}

        /// <summary>
        /// Every measure definition starts with its own TextAlignMeasure, so TextAlign reads as
        /// automatic, Left, before anything is assigned.
        /// </summary>
        public TableHyperCubeMeasureqDef() {
            Set<TextAlignMeasure>("textAlign", new TextAlignMeasure());
        }
    }
}
