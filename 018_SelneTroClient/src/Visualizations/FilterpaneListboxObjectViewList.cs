/*
 * Describes the layout of a filter pane listbox list, keeping its item containers in the base
 * store under "qItems", the same name used for JSON.
 */
using System.Collections.Generic;
using System.Linq;
using Garvovex.Engine;
using SelneTro.Client;
using SelneTro.Client.Visualizations.Components;
using Newtonsoft.Json;

namespace SelneTro.Client.Visualizations

{
	using System.Collections.Generic;

	/// <summary>
	/// Used for layout for FilterpaneListboxObjectViewListDef
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.FilterpaneListboxObjectViewListDef")]
	public class FilterpaneListboxObjectViewList: ChildList, IFilterpaneListboxObjectViewList
	{
		/// <summary>
		/// Gets or sets Items
		/// </summary>
		[JsonProperty("qItems")]
		public IEnumerable<FilterpaneListboxObjectViewListContainer> Items { get { return Get<IEnumerable<FilterpaneListboxObjectViewListContainer>> ("qItems"); } set { Set ("qItems", value);} }

		public FilterpaneListboxObjectViewList() : base()
		{
			// Seeds an empty sequence so a new instance can be enumerated before Items is first
			// assigned, without relying on what Get returns for an unset key.
			Set ("qItems", Enumerable.Empty<FilterpaneListboxObjectViewListContainer>());
		}
	}
}
