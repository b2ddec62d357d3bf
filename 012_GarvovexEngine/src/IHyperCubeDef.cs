using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="HyperCubeDef"/>.
	/// </summary>
	[ValueClass, PropertiesFor("Garvovex.Engine.HyperCube")]
	public interface IHyperCubeDef : IAbstractStructure
	{
		[JsonProperty("qStateName")]
		string StateName { get; set; }
		[JsonProperty("qDimensions")]
		IEnumerable<NxDimension> Dimensions { get; set; }
		[JsonProperty("qMeasures")]
		IEnumerable<NxMeasure> Measures { get; set; }
		/// <summary>
		/// This is the requested column order; HyperCube reports the order in effect separately.
		/// </summary>
		[JsonProperty("qInterColumnSortOrder")]
		IEnumerable<int> InterColumnSortOrder { get; set; }
		[JsonProperty("qInitialDataFetch")]
		IEnumerable<NxPage> InitialDataFetch { get; set; }
	}
}
