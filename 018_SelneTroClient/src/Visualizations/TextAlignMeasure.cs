using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations {
	/// <summary>
	/// Alignment settings for a measure column; same keys as TextAlignDimension but with its own
	/// enum type for Align.
	/// </summary>
	public class TextAlignMeasure : Garvovex.Engine.AbstractStructure, ITextAlignMeasure {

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
		public TextAlignMeasureAlign Align {
			get { return Get<TextAlignMeasureAlign>("align"); }
			set { Set<TextAlignMeasureAlign>("align", value); }
		}

        /// <summary>
        /// Same defaults as the dimension variant: automatic alignment on, Left stored as the
        /// explicit value.
        /// </summary>
        public TextAlignMeasure() {
            Set<bool>("auto", true);
            Set<TextAlignMeasureAlign>("align", TextAlignMeasureAlign.Left);
        }
    }
}
