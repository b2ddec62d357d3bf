/*
 * Layout of a listbox whose only state is the list object under qListObject. It is created afresh
 * for every new layout and read or replaced through ListObject.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.ListboxProperties")]
	public class ListboxLayout : VisualizationBaseLayout, IListboxLayout
	{
		/// <summary>
		/// List object for a listbox
		/// </summary>
		[JsonProperty("qListObject")]
		public ListboxListObject ListObject
		{
			get { return Get<ListboxListObject>("qListObject"); } 
			set { Set("qListObject", value); }
		}

		public ListboxLayout()
		{
			Set("qListObject", new ListboxListObject());
		}
	}
}
