using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="INxTrendlineDef"/>.
	/// </summary>
	[JsonObject]
	[ValueClass]
	[PropertiesFor("Garvovex.Engine.NxTrendline")]
	public class NxTrendlineDef : AbstractStructure, INxTrendlineDef
	{
		/// <summary>
		/// Every property keeps its value in the AbstractStructure under the engine name. The key
		/// given to Get and Set has to match the JsonProperty name, or reads and writes go to
		/// different entries.
		/// </summary>
		[JsonProperty("qType")]
		public NxLTrendlineType Type { get { return Get<NxLTrendlineType>("qType"); } set { Set<NxLTrendlineType>("qType", value); } }

		[JsonProperty("qXColIx")]
		public int XColIx { get { return Get<int>("qXColIx"); } set { Set<int>("qXColIx", value); } }

		[JsonProperty("qCalcR2")]
		public bool CalcR2 { get { return Get<bool>("qCalcR2"); } set { Set<bool>("qCalcR2", value); } }

		[JsonProperty("qContinuousXAxis")]
		public NxContinuousMode ContinuousXAxis { get { return Get<NxContinuousMode>("qContinuousXAxis"); } set { Set<NxContinuousMode>("qContinuousXAxis", value); } }

		[JsonProperty("qMultiDimMode")]
		public NxTrendlineMode MultiDimMode { get { return Get<NxTrendlineMode>("qMultiDimMode"); } set { Set<NxTrendlineMode>("qMultiDimMode", value); } }
	}
}
