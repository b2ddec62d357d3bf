using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Defines a hypercube: its dimensions and measures, and the data the layout brings with it.
	/// </summary>
	[JsonObject]
	[ValueClass, PropertiesFor("Garvovex.Engine.HyperCube")]
	public class HyperCubeDef : AbstractStructure, IHyperCubeDef
	{
		/// <summary>
		/// Each value lives in the structure under the key passed to Get and Set. That key must
		/// equal the JsonProperty name, or reads, writes and serialization use different members.
		/// </summary>
		[JsonProperty("qStateName")]
		public string StateName { get => Get<string>("qStateName"); set => Set("qStateName", value); }

		[JsonProperty("qDimensions")]
		public IEnumerable<NxDimension> Dimensions { get => Get<IEnumerable<NxDimension>>("qDimensions"); set => Set("qDimensions", value); }

		[JsonProperty("qMeasures")]
		public IEnumerable<NxMeasure> Measures { get => Get<IEnumerable<NxMeasure>>("qMeasures"); set => Set("qMeasures", value); }

		[JsonProperty("qInterColumnSortOrder")]
		public IEnumerable<int> InterColumnSortOrder { get => Get<IEnumerable<int>>("qInterColumnSortOrder"); set => Set("qInterColumnSortOrder", value); }

		[JsonProperty("qInitialDataFetch")]
		public IEnumerable<NxPage> InitialDataFetch { get => Get<IEnumerable<NxPage>>("qInitialDataFetch"); set => Set("qInitialDataFetch", value); }
	}
}
