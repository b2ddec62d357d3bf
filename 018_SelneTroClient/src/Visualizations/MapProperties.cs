using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;
using SelneTro.Client.Visualizations.MapComponents;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
	/// <summary>
	/// The structure of <see cref="IMapProperties"/>, read and written by its JSON names.
	/// </summary>
	public class MapProperties : VisualizationBaseProperties, IMapProperties
	{
		/// <summary>
		/// Every getter here reads from the extended object while ExtendsId is not null, empty or
		/// whitespace, so a locally set value stays hidden until ExtendsId is blank. Setters always
		/// write locally.
		/// </summary>
		[JsonProperty("layers")]
		public IEnumerable<Layer> Layers
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<IEnumerable<Layer>>("layers") : ExtendsObject.Properties.As<MapProperties>().Layers; }
			set { Set("layers", value); }
		}

		[JsonProperty("background")]
		public MapBackground Background
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<MapBackground>("background") : ExtendsObject.Properties.As<MapProperties>().Background; }
			set { Set("background", value); }
		}

		[JsonProperty("color")]
		public ColorMode Color
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<ColorMode>("color") : ExtendsObject.Properties.As<MapProperties>().Color; }
			set { Set("color", value); }
		}

		[JsonProperty("legend")]
		public Legend Legend
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<Legend>("legend") : ExtendsObject.Properties.As<MapProperties>().Legend; }
			set { Set("legend", value); }
		}

		/// <summary>
		/// This bool is redirected like the rest, so the extended object's value wins over a local
		/// true or false.
		/// </summary>
		[JsonProperty("navigation")]
		public bool Navigation
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<bool>("navigation") : ExtendsObject.Properties.As<MapProperties>().Navigation; }
			set { Set("navigation", value); }
		}

		[JsonProperty("autoZoomOnSelection")]
		public bool AutoZoomOnSelection
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<bool>("autoZoomOnSelection") : ExtendsObject.Properties.As<MapProperties>().AutoZoomOnSelection; }
			set { Set("autoZoomOnSelection", value); }
		}

		[JsonProperty("calcCond")]
		public string CalcCond
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<string>("calcCond") : ExtendsObject.Properties.As<MapProperties>().CalcCond; }
			set { Set("calcCond", value); }
		}

		/// <summary>
		/// customErrorMessage is also declared on VisualizationHyperCubeDef, where it is read
		/// without the ExtendsId redirect.
		/// </summary>
		[JsonProperty("customErrorMessage")]
		public CustomErrorMessage CustomErrorMessage
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<CustomErrorMessage>("customErrorMessage") : ExtendsObject.Properties.As<MapProperties>().CustomErrorMessage; }
			set { Set("customErrorMessage", value); }
		}
	}
}
