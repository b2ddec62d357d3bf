/*
 * A JSON-mapped filter pane listbox view whose one property, Info, lives under the "info" key and
 * starts out as a new NxInfo.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.FilterpaneListboxObjectViewDef")]
	public class FilterpaneListboxObjectView : JsonObject, IFilterpaneListboxObjectView, IJsonObject, IAbstractStructure
	{
		[JsonProperty("info")]
		public NxInfo Info { get => Get<NxInfo>("info"); set => Set("info", value); }

		public FilterpaneListboxObjectView()
		{
			Set("info", new NxInfo());
		}
	}
}
