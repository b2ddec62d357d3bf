/*
 * Selection request data: a text search, a numeric low/high range with its number format, range
 * lists of two element types, and two flags.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISelectInfo
	{
		[JsonProperty("qTextSearch")]
		string TextSearch { get; set; }

		[JsonProperty("qRangeLo")]
		double RangeLo { get; set; }

		[JsonProperty("qRangeHi")]
		double RangeHi { get; set; }

		[JsonProperty("qNumberFormat")]
		FieldAttributes NumberFormat { get; set; }

		[JsonProperty("qRangeInfo")]
		IEnumerable<RangeSelectInfo> RangeInfo { get; set; }

		[JsonProperty("qSoftLock")]
		bool SoftLock { get; set; }

		/// <summary>
		/// Uses Range elements, unlike RangeInfo above, which holds RangeSelectInfo.
		/// </summary>
		[JsonProperty("qContinuousRangeInfo")]
		IEnumerable<Range> ContinuousRangeInfo { get; set; }

		[JsonProperty("qSelectFieldSearch")]
		bool SelectFieldSearch { get; set; }
	}
}
