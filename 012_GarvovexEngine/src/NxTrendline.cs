using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="INxTrendline"/>.
	/// </summary>
	[JsonObject]
	[ValueClass]
	[LayoutFor("Garvovex.Engine.NxTrendlineDef")]
	public class NxTrendline : AbstractStructure, INxTrendline
	{
		[JsonProperty("qType")]
		public NxLTrendlineType Type { get { return Get<NxLTrendlineType>("qType"); } set { Set<NxLTrendlineType>("qType", value); } }

		/// <summary>
		/// This has the same type and key as NxTreeDimensionInfo.Error. The class is the layout for
		/// NxTrendlineDef.
		/// </summary>
		[JsonProperty("qError")]
		public NxValidationError Error { get { return Get<NxValidationError>("qError"); } set { Set<NxValidationError>("qError", value); } }

		/// <summary>
		/// Coeff has no fixed length here. Its count comes only from the stored data.
		/// </summary>
		[JsonProperty("qCoeff")]
		public IEnumerable<double> Coeff { get { return Get<IEnumerable<double>>("qCoeff"); } set { Set<IEnumerable<double>>("qCoeff", value); } }

		/// <summary>
		/// R2 is stored as given, with no range enforced by this class.
		/// </summary>
		[JsonProperty("qR2")]
		public double R2 { get { return Get<double>("qR2"); } set { Set<double>("qR2", value); } }

		[JsonProperty("qExpression")]
		public string Expression { get { return Get<string>("qExpression"); } set { Set<string>("qExpression", value); } }

		[JsonProperty("qElemNo")]
		public int ElemNo { get { return Get<int>("qElemNo"); } set { Set<int>("qElemNo", value); } }
	}
}
