/*
 * Describes a listbox list object layout, keeping its dimension info in the ListObject base store
 * under "qDimensionInfo".
 */
using Garvovex.Engine;
using SelneTro.Client;
using SelneTro.Client.Visualizations.Components;
using Newtonsoft.Json;

namespace SelneTro.Client.Visualizations

{

	[LayoutFor("SelneTro.Client.Visualizations.ListboxListObjectDef")]
	public class ListboxListObject: ListObject, IListboxListObject
	{
		/// <summary>
		/// Gets or sets DimensionInfo
		/// </summary>
		[JsonProperty("qDimensionInfo")]
		public virtual ListboxListObjectDimension DimensionInfo { get { return Get<ListboxListObjectDimension> ("qDimensionInfo"); } set { Set ("qDimensionInfo", value);} }

		public ListboxListObject() : base()
		{
			// Starts with a new dimension object so DimensionInfo is already set on a fresh
			// instance; subclasses that override the virtual getter may bypass this value.
			Set ("qDimensionInfo", new ListboxListObjectDimension());
		}
	}
}
