using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IOtherTotalSpecProp"/>.
	/// </summary>
	[ValueClass]
	public class OtherTotalSpecProp : IOtherTotalSpecProp
	{
		/// <summary>
		/// Plain auto-properties written under the engine names their JsonProperty gives. Under
		/// Newtonsoft's default settings, enum values go out as numbers.
		/// </summary>
		[JsonProperty("qOtherMode")]
		public OtherMode OtherMode { get; set; }

		/// <summary>
		/// OtherCounted and OtherLimit are ValueExpr, not plain numbers.
		/// </summary>
		[JsonProperty("qOtherCounted")]
		public ValueExpr OtherCounted { get; set; }

		[JsonProperty("qOtherLimit")]
		public ValueExpr OtherLimit { get; set; }

		[JsonProperty("qOtherLimitMode")]
		public OtherLimitMode OtherLimitMode { get; set; }

		[JsonProperty("qSuppressOther")]
		public bool SuppressOther { get; set; }

		[JsonProperty("qForceBadValueKeeping")]
		public bool ForceBadValueKeeping { get; set; }

		[JsonProperty("qApplyEvenWhenPossiblyWrongResult")]
		public bool ApplyEvenWhenPossiblyWrongResult { get; set; }

		[JsonProperty("qGlobalOtherGrouping")]
		public bool GlobalOtherGrouping { get; set; }

		[JsonProperty("qOtherCollapseInnerDimensions")]
		public bool OtherCollapseInnerDimensions { get; set; }

		[JsonProperty("qOtherSortMode")]
		public OtherSortMode OtherSortMode { get; set; }

		[JsonProperty("qTotalMode")]
		public TotalMode TotalMode { get; set; }

		[JsonProperty("qReferencedExpression")]
		public StringExpr ReferencedExpression { get; set; }
	}
}
