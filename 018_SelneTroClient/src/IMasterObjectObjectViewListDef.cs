using Garvovex.Engine;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SelneTro.Client
{

	/// <summary>
	/// This is the layout half of the pair with IMasterObjectObjectViewListDef. The pairing rests
	/// on the type name string in the attribute.
	/// </summary>
	[LayoutFor("SelneTro.Client.MasterObjectObjectViewListDef")]
	public interface IMasterObjectObjectViewList :
		Garvovex.Engine.IAppObjectList,
		IAbstractStructure
	{

		/// <summary>
		/// A list of master object list containers
		/// </summary>
		[JsonProperty("qItems")]
		IEnumerable<MasterObjectObjectViewListContainer> Items { get; set; }
	}

	/// <summary>
	/// Each entry wraps a MasterObjectObjectView with title, description and visualization in
	/// "qData".
	/// </summary>
	public interface IMasterObjectObjectViewListContainer :
		INxContainerEntry,
		IAbstractStructure
	{

		/// <summary>
		/// Gets the master object list container's data
		/// </summary>
		[JsonProperty("qData")]
		MasterObjectObjectView Data { get; set; }
	}

	/// <summary>
	/// "qData" gives the template evaluated for each master object, and "qType" chooses the object
	/// type collected.
	/// </summary>
	[PropertiesFor("SelneTro.Client.MasterObjectObjectViewList")]
	public interface IMasterObjectObjectViewListDef :
		IAppObjectListDef,
		IAbstractStructure
	{

		/// <summary>
		/// Gets or sets the master object's data
		/// </summary>
		[JsonProperty("qData")]
		MasterObjectObjectViewDef Data { get; set; }

		/// <summary>
		/// Gets or sets the master object's type
		/// </summary>
		[JsonProperty("qType")]
		string Type { get; set; }
	}

}
