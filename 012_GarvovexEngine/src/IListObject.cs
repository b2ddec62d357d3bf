using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="ListObject"/>.
	/// </summary>
	[ValueClass, LayoutFor("Garvovex.Engine.ListObjectDef")]
	public interface IListObject : IAbstractStructure
	{
		[JsonProperty("qStateName")]
		string StateName { get; set; }
		[JsonProperty("qSize")]
		Size Size { get; set; }
		/// <summary>
		/// This is a single NxDimensionInfo, not a list. A list object carries one dimension,
		/// whereas HyperCube carries several.
		/// </summary>
		[JsonProperty("qDimensionInfo")]
		NxDimensionInfo DimensionInfo { get; set; }
		[JsonProperty("qDataPages")]
		IEnumerable<NxDataPage> DataPages { get; set; }
	}
}
