/*
 * Extends the shared Picasso measure axis with a label stored as a string expression under label.
 * The base constructor runs first and sets its own defaults; this constructor then adds the label
 * default.
 */
using Newtonsoft.Json;
using SelneTro.Client.Visualizations.Picasso;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.HistogramComponents
{
	public class MeasureAxis : SelneTro.Client.Visualizations.Picasso.MeasureAxis, IMeasureAxis
	{
		/// <summary>
		/// Label
		/// </summary>
		[JsonProperty("label")]
		public global::Garvovex.Engine.StringExpressionContainer Label
		{
			get { return Get<global::Garvovex.Engine.StringExpressionContainer>("label"); } 
			set { Set("label", value); }
		}

		public MeasureAxis()
		{
			Set("label", new global::Garvovex.Engine.StringExpressionContainer(""));
		}
	}
}
