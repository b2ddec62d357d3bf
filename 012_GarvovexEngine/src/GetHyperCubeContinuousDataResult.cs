using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IGetHyperCubeContinuousDataResult"/>.
	/// </summary>
	[ValueClass]
	public class GetHyperCubeContinuousDataResult : IGetHyperCubeContinuousDataResult
	{
		[JsonProperty("qDataPages")]
		public IEnumerable<NxDataPage> DataPages { get; set; }

		[JsonProperty("qAxisData")]
		public NxAxisData AxisData { get; set; }
	}
}
