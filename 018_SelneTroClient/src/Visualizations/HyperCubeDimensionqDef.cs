using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;
using SelneTro.Client.Visualizations.MapComponents;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
	/// <summary>
	/// The structure of <see cref="IHyperCubeDimensionqDef"/>, read and written by its JSON names.
	/// </summary>
	public class HyperCubeDimensionqDef : NxInlineDimensionDef, IHyperCubeDimensionqDef
	{
		[JsonProperty("autoSort")]
		public bool AutoSort
		{
			// Each accessor reads and writes the same string key named in its JsonProperty
			// attribute.
			get { return Get<bool>("autoSort"); }
			set { Set("autoSort", value); }
		}

		[JsonProperty("cId")]
		public string CId
		{
			get { return Get<string>("cId"); }
			set { Set("cId", value); }
		}

		[JsonProperty("othersLabel")]
		public StringExpressionContainer OthersLabel
		{
			// OthersLabel is an expression container rather than a plain string like CId.
			get { return Get<StringExpressionContainer>("othersLabel"); }
			set { Set("othersLabel", value); }
		}
	}
}
