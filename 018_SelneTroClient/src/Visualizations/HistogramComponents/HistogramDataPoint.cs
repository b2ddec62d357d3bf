/*
 * Data point settings for a histogram, holding only whether labels are shown; labels start off in
 * each new instance.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.HistogramComponents
{
	public class HistogramDataPoint : AbstractStructure, IHistogramDataPoint
	{
		/// <summary>
		/// Data point labels
		/// </summary>
		[JsonProperty("showLabels")]
		public bool ShowLabels
		{
			get { return Get<bool>("showLabels"); } 
			set { Set("showLabels", value); }
		}

		public HistogramDataPoint()
		{
			Set("showLabels", false);
		}
	}
}
