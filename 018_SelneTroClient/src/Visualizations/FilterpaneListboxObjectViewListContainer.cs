/*
 * Wraps one filter pane listbox view as a container entry, storing it under qData and starting
 * each entry with a new FilterpaneListboxObjectView.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
	public class FilterpaneListboxObjectViewListContainer : NxContainerEntry, IFilterpaneListboxObjectViewListContainer
	{
		[JsonProperty("qData")]
		public FilterpaneListboxObjectView Data
		{
			get { return Get<FilterpaneListboxObjectView>("qData"); } 
			set { Set("qData", value); }
		}

		public FilterpaneListboxObjectViewListContainer()
		{
			Set("qData", new FilterpaneListboxObjectView());
		}
	}
}
