using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.HyperCubeDimensionqDef")]
	public class HyperCubeDimensionq : NxDimensionInfo, IHyperCubeDimensionq, INxDimensionInfo, IAbstractStructure
	{
		[JsonProperty("autoSort")]
		public bool AutoSort { get => Get<bool>("autoSort"); set => Set("autoSort", value); }

		[JsonProperty("cId")]
		public string CId { get => Get<string>("cId"); set => Set("cId", value); }

		[JsonProperty("othersLabel")]
		public string OthersLabel { get => Get<string>("othersLabel"); set => Set("othersLabel", value); }

		/// <summary>
		/// The "Others" label is held as a plain string. cId gets a fresh generated id,
		/// replacing the empty placeholder.
		/// </summary>
		public HyperCubeDimensionq()
		{
			Set("autoSort", true);
			Set("cId", "");
			Set("othersLabel", "Others");
			Set("cId", ClientExtension.GetCid());
		}
	}
}
