/*
 * Layout state of a waterfall chart, reading and writing each setting through the keyed store
 * under its JSON name. It draws pieces from other chart families: the Picasso measure axis and
 * gridlines, the distribution plot color settings, and the waterfall number formatting under qDef.
 * The constructor seeds all six keys with new objects, so each layout owns its own components.
 */
using Newtonsoft.Json;
using SelneTro.Client.Visualizations.Components;
using SelneTro.Client.Visualizations.DistributionplotComponents;
using SelneTro.Client.Visualizations.Picasso;
using SelneTro.Client.Visualizations.WaterfallChartComponents;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.WaterfallChartProperties")]
	public class WaterfallChartLayout : VisualizationBaseLayout, IWaterfallChartLayout
	{
		[JsonProperty("measureAxis")]
		public SelneTro.Client.Visualizations.Picasso.MeasureAxis MeasureAxis
		{
			get { return Get<SelneTro.Client.Visualizations.Picasso.MeasureAxis>("measureAxis"); } 
			set { Set("measureAxis", value); }
		}

		[JsonProperty("gridlines")]
		public SelneTro.Client.Visualizations.Picasso.GridLines Gridlines
		{
			get { return Get<SelneTro.Client.Visualizations.Picasso.GridLines>("gridlines"); } 
			set { Set("gridlines", value); }
		}

		/// <summary>
		/// Color
		/// </summary>
		[JsonProperty("color")]
		public SelneTro.Client.Visualizations.DistributionplotComponents.ColorSettings Color
		{
			// The type is named in full to bind the distribution plot ColorSettings among the
			// several visualization namespaces imported above.
			get { return Get<SelneTro.Client.Visualizations.DistributionplotComponents.ColorSettings>("color"); } 
			set { Set("color", value); }
		}

		/// <summary>
		/// Legend
		/// </summary>
		[JsonProperty("legend")]
		public Legend Legend
		{
			get { return Get<Legend>("legend"); } 
			set { Set("legend", value); }
		}

		[JsonProperty("qDef")]
		public NumberFormatting Def
		{
			// qDef holds a NumberFormatting, whose own constructor sets the template and
			// custom-format flags but leaves qNumFormat unset.
			get { return Get<NumberFormatting>("qDef"); } 
			set { Set("qDef", value); }
		}

		/// <summary>
		/// Hypercube settings
		/// </summary>
		[JsonProperty("qHyperCube")]
		public WaterfallChartHyperCube HyperCube
		{
			get { return Get<WaterfallChartHyperCube>("qHyperCube"); } 
			set { Set("qHyperCube", value); }
		}

		public WaterfallChartLayout()
		{
			Set("measureAxis", new SelneTro.Client.Visualizations.Picasso.MeasureAxis());
			Set("gridlines", new SelneTro.Client.Visualizations.Picasso.GridLines());
			Set("color", new SelneTro.Client.Visualizations.DistributionplotComponents.ColorSettings());
			Set("legend", new Legend());
			Set("qDef", new NumberFormatting());
			Set("qHyperCube", new WaterfallChartHyperCube());
		}
	}
}
