/*
 * Layout of a filter pane whose only state is the child list under qChildList, freshly constructed
 * for each new layout.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.FilterpaneProperties")]
	public class FilterpaneLayout : VisualizationBaseLayout, IFilterpaneLayout
	{
		[JsonProperty("qChildList")]
		public FilterpaneListboxObjectViewList ChildList
		{
			get { return Get<FilterpaneListboxObjectViewList>("qChildList"); } 
			set { Set("qChildList", value); }
		}

		public FilterpaneLayout()
		{
			Set("qChildList", new FilterpaneListboxObjectViewList());
		}
	}
}
