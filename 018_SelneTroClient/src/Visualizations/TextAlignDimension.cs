using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations {
	/// <summary>
	/// Alignment settings for a dimension column: an automatic flag plus an explicit alignment
	/// value.
	/// </summary>
	public class TextAlignDimension : Garvovex.Engine.AbstractStructure, ITextAlignDimension {

		/// <summary>
		/// Specifies if the text alignment of the title should be set automatically.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("auto")]
		public bool Auto {
			get { return Get<bool>("auto"); }
			set { Set<bool>("auto", value); }
		}

		/// <summary>
		/// Specifies the alignment of the value in column header. Default: "left"
		/// </summary>
		[Newtonsoft.Json.JsonProperty("align")]
		public TextAlignDimensionAlign Align {
			get { return Get<TextAlignDimensionAlign>("align"); }
			set { Set<TextAlignDimensionAlign>("align", value); }
		}

        /// <summary>
        /// Defaults to automatic alignment, with Left stored as the explicit alignment to match the
        /// "left" default named on Align.
        /// </summary>
        public TextAlignDimension() {
            Set<bool>("auto", true);
            Set<TextAlignDimensionAlign>("align", TextAlignDimensionAlign.Left);
        }
    }
}
