using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;
using SelneTro.Client.Visualizations.MapComponents;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
	/// <summary>
	/// The structure of <see cref="IHyperCubeMeasureqDef"/>, read and written by its JSON names.
	/// </summary>
	public class HyperCubeMeasureqDef : NxInlineMeasureDef, IHyperCubeMeasureqDef
	{
		/// <summary>
		/// These four keys extend the engine's inline measure definition; each Get and Set key
		/// repeats the JSON name above it.
		/// </summary>
		[JsonProperty("autoSort")]
		public bool AutoSort
		{
			get { return Get<bool>("autoSort"); }
			set { Set("autoSort", value); }
		}

		[JsonProperty("cId")]
		public string CId
		{
			get { return Get<string>("cId"); }
			set { Set("cId", value); }
		}

		/// <summary>
		/// numFormatFromTemplate and isCustomFormatted are also declared, under the same JSON
		/// names, on INumberFormatting.
		/// </summary>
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
	}
}
