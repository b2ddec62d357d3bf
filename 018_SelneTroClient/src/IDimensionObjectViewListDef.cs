using Garvovex.Engine;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SelneTro.Client
{

	/// <summary>
	/// This is the layout half of the pair with IDimensionObjectViewListDef. The attribute links
	/// them by the full type name string.
	/// </summary>
	[LayoutFor("SelneTro.Client.DimensionObjectViewListDef")]
	public interface IDimensionObjectViewList :
		Garvovex.Engine.IDimensionList,
		IAbstractStructure
	{

		/// <summary>
		/// Gets or sets a list of dimension list containers
		/// </summary>
		[JsonProperty("qItems")]
		IEnumerable<DimensionObjectViewListContainer> Items { get; set; }
	}

	/// <summary>
	/// Each item carries one DimensionObjectView in "qData". Its Tags is a string list, while the
	/// Def side declares Tags as a string.
	/// </summary>
	public interface IDimensionObjectViewListContainer :
		INxContainerEntry,
		IAbstractStructure
	{

		/// <summary>
		/// Gets the dimension list container's data
		/// </summary>
		[JsonProperty("qData")]
		DimensionObjectView Data { get; set; }
	}

	/// <summary>
	/// "qData" is a template definition, and "qType" names the object type that the list gathers.
	/// </summary>
	[PropertiesFor("SelneTro.Client.DimensionObjectViewList")]
	public interface IDimensionObjectViewListDef :
		IDimensionListDef,
		IAbstractStructure
	{

		/// <summary>
		/// Gets or sets the dimension's data
		/// </summary>
		[JsonProperty("qData")]
		DimensionObjectViewDef Data { get; set; }

		/// <summary>
		/// Gets or sets the dimension's type
		/// </summary>
		[JsonProperty("qType")]
		string Type { get; set; }
	}

}
