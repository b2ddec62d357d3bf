using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The layout of a list object.
	/// </summary>
	[JsonObject]
	[ValueClass, LayoutFor("Garvovex.Engine.ListObjectDef")]
	public class ListObject : AbstractStructure, IListObject
	{
		[JsonProperty("qStateName")]
		public string StateName { get => Get<string>("qStateName"); set => Set("qStateName", value); }

		[JsonProperty("qSize")]
		public Size Size { get => Get<Size>("qSize"); set => Set("qSize", value); }

		[JsonProperty("qDimensionInfo")]
		public NxDimensionInfo DimensionInfo { get => Get<NxDimensionInfo>("qDimensionInfo"); set => Set("qDimensionInfo", value); }

		[JsonProperty("qDataPages")]
		public IEnumerable<NxDataPage> DataPages { get => Get<IEnumerable<NxDataPage>>("qDataPages"); set => Set("qDataPages", value); }

		/// <summary>
		/// How many of the field's values are in each state, as the layout gives them.
		/// </summary>
		public Task<NxStateCounts> GetStateCountsAsync() => Task.FromResult(DimensionInfo.StateCounts);
	}
}
