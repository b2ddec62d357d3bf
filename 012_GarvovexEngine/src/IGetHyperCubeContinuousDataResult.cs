/*
 * Holds the data pages for a continuous hypercube request together with its axis data, mapped to
 * JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IGetHyperCubeContinuousDataResult
	{
		[JsonProperty("qDataPages")]
		IEnumerable<NxDataPage> DataPages { get; set; }

		[JsonProperty("qAxisData")]
		NxAxisData AxisData { get; set; }
	}
}
