/*
 * A listbox dimension built on NxDimensionInfo. It adds an auto sort flag, on by default, and an
 * id under "cId".
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.ListboxListObjectDimensionDef")]
	public class ListboxListObjectDimension : NxDimensionInfo, IListboxListObjectDimension, INxDimensionInfo, IAbstractStructure
	{
		[JsonProperty("autoSort")]
		public bool AutoSort { get => Get<bool>("autoSort"); set => Set("autoSort", value); }

		[JsonProperty("cId")]
		public string CId { get => Get<string>("cId"); set => Set("cId", value); }

		public ListboxListObjectDimension()
		{
			Set("autoSort", true);
			Set("cId", "");
			// This replaces the empty value set just before with the result of
			// ClientExtension.GetCid.
			Set("cId", ClientExtension.GetCid());
		}
	}
}
