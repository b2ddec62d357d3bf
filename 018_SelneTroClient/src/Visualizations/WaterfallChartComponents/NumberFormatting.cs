/*
 * Number formatting settings for a waterfall chart: field attributes under qNumFormat plus two
 * flags. The constructor sets numFormatFromTemplate to true and isCustomFormatted to false, and
 * stores nothing under qNumFormat.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.WaterfallChartComponents
{
	public class NumberFormatting : AbstractStructure, INumberFormatting
	{
		[JsonProperty("qNumFormat")]
		public global::Garvovex.Engine.FieldAttributes NumFormat
		{
			get { return Get<global::Garvovex.Engine.FieldAttributes>("qNumFormat"); } 
			set { Set("qNumFormat", value); }
		}

		[JsonProperty("numFormatFromTemplate")]
		public bool NumFormatFromTemplate
		{
			get { return Get<bool>("numFormatFromTemplate"); } 
			set { Set("numFormatFromTemplate", value); }
		}

		[JsonProperty("isCustomFormatted")]
		public bool IsCustomFormatted
		{
			get { return Get<bool>("isCustomFormatted"); } 
			set { Set("isCustomFormatted", value); }
		}

		public NumberFormatting()
		{
			Set("numFormatFromTemplate", true);
			Set("isCustomFormatted", false);
		}
	}
}
