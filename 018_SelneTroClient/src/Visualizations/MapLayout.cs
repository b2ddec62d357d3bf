/*
 * Describes the layout of a map visualization on top of the shared visualization layout. Every
 * property reads and writes its JSON key through Get and Set. The constructor seeds each key, so a
 * new layout starts with no layers, with fresh background, color, legend and error message
 * objects, with navigation off, with zoom on selection on and with an empty calculation condition.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;
using SelneTro.Client.Visualizations.MapComponents;

namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.MapProperties")]
	public class MapLayout : VisualizationBaseLayout, IMapLayout, IVisualizationBaseLayout, IGenericObjectLayout, IAbstractStructure
	{
		[JsonProperty("layers")]
		public IEnumerable<Layer> Layers { get => Get<IEnumerable<Layer>>("layers"); set => Set("layers", value); }

		[JsonProperty("background")]
		public MapBackground Background { get => Get<MapBackground>("background"); set => Set("background", value); }

		[JsonProperty("color")]
		public ColorMode Color { get => Get<ColorMode>("color"); set => Set("color", value); }

		/// <summary>
		/// The type is qualified with Components so that Legend resolves to that namespace, as both
		/// component namespaces are imported.
		/// </summary>
		[JsonProperty("legend")]
		public Components.Legend Legend { get => Get<Components.Legend>("legend"); set => Set("legend", value); }

		[JsonProperty("navigation")]
		public bool Navigation { get => Get<bool>("navigation"); set => Set("navigation", value); }

		[JsonProperty("autoZoomOnSelection")]
		public bool AutoZoomOnSelection { get => Get<bool>("autoZoomOnSelection"); set => Set("autoZoomOnSelection", value); }

		[JsonProperty("calcCond")]
		public string CalcCond { get => Get<string>("calcCond"); set => Set("calcCond", value); }

		[JsonProperty("customErrorMessage")]
		public CustomErrorMessage CustomErrorMessage { get => Get<CustomErrorMessage>("customErrorMessage"); set => Set("customErrorMessage", value); }

		public MapLayout()
		{
			// The seed is an empty sequence rather than null. Enumerable.Empty hands back a
			// shared, cached instance, so code should assign a new sequence here and not try to
			// change this one.
			Set("layers", Enumerable.Empty<Layer>());
			Set("background", new MapBackground());
			Set("color", new ColorMode());
			Set("legend", new Components.Legend());
			Set("navigation", false);
			Set("autoZoomOnSelection", true);
			Set("calcCond", "");
			Set("customErrorMessage", new CustomErrorMessage());
		}
	}
}
