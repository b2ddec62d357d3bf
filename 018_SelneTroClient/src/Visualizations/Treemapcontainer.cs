using Garvovex.Engine;
using SelneTro.Client;
using SelneTro.Client.Visualizations.Components;
using Newtonsoft.Json;

namespace SelneTro.Client.Visualizations

{

	/// <summary>
	/// Used for layout for TreemapProperties
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.TreemapProperties")]
	public class TreemapLayout: VisualizationBaseLayout, ITreemapLayout
	{
		/// <summary>
		/// Gets or sets Labels
		/// </summary>
		[JsonProperty("labels")]
		public TreemapLabels Labels { get { return Get<TreemapLabels> ("labels"); } set { Set ("labels", value);} }

		/// <summary>
		/// Gets or sets Color
		/// </summary>
		[JsonProperty("color")]
		public ColorMode Color { get { return Get<ColorMode> ("color"); } set { Set ("color", value);} }

		/// <summary>
		/// Gets or sets Legend
		/// </summary>
		[JsonProperty("legend")]
		public Legend Legend { get { return Get<Legend> ("legend"); } set { Set ("legend", value);} }

		/// <summary>
		/// Gets or sets HyperCube
		/// </summary>
		[JsonProperty("qHyperCube")]
		public VisualizationHyperCube HyperCube { get { return Get<VisualizationHyperCube> ("qHyperCube"); } set { Set ("qHyperCube", value);} }

		/// <summary>
		/// This body runs after base(), so these defaults replace any base value under the same
		/// key. Each key must equal the one its property getter reads.
		/// </summary>
		public TreemapLayout() : base()
		{
			Set ("labels", new TreemapLabels());
			// Each call builds a new ColorMode, labels and legend object, so two new layouts start
			// with separate settings objects.
			Set ("color", new ColorMode());
			Set ("legend", new Legend());
			Set ("qHyperCube", new VisualizationHyperCube());
		}
	}
}
