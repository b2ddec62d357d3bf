/*
 * A measure entry for a visualization hypercube, extending NxMeasureInfo with flags and an id.
 * Each property is kept under its JSON key. The constructor seeds auto sorting on, template number
 * formats on and custom formatting off.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.HyperCubeMeasureqDef")]
	public class HyperCubeMeasureq : NxMeasureInfo, IHyperCubeMeasureq, INxMeasureInfo, IAbstractStructure
	{
		[JsonProperty("autoSort")]
		public bool AutoSort { get => Get<bool>("autoSort"); set => Set("autoSort", value); }

		[JsonProperty("cId")]
		public string CId { get => Get<string>("cId"); set => Set("cId", value); }

		[JsonProperty("numFormatFromTemplate")]
		public bool NumFormatFromTemplate { get => Get<bool>("numFormatFromTemplate"); set => Set("numFormatFromTemplate", value); }

		[JsonProperty("isCustomFormatted")]
		public bool IsCustomFormatted { get => Get<bool>("isCustomFormatted"); set => Set("isCustomFormatted", value); }

		public HyperCubeMeasureq()
		{
			Set("autoSort", true);
			Set("cId", "");
			Set("numFormatFromTemplate", true);
			Set("isCustomFormatted", false);
			// This second Set overwrites the empty string above, so each new instance keeps
			// whatever ClientExtension.GetCid returns at construction.
			Set("cId", ClientExtension.GetCid());
		}
	}
}
