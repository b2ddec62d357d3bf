using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Range selection data from clicks or lassos in visualisations. Deprecated.<br />
	/// </summary>
	/// <remarks>
	/// <list type="table">
	/// <item>
    /// <term>As parameter (request)</term>
    /// <description>Lasso parameter structure</description>
    /// </item>
    /// </list>
    /// </remarks>
	[ValueClass]
    public interface IRangeSelectInfo
    {
		/// <summary>
		/// Indicates if a click is perfomed on a dimension, and what y1 value the lasso has.
		/// </summary>
		[JsonProperty(PropertyName = "qRangeLo")]
		double RangeLo { get; set; }

		/// <summary>
		/// Indicates if a click is perfomed on a dimension, and what x2 value the lasso has.
		/// </summary>
		[JsonProperty(PropertyName = "qRangeHi")]
		double RangeHi { get; set; }

		/// <summary>
		/// Indicates what measure the lasso or click is performed on.
		/// </summary>
		[JsonProperty(PropertyName = "qMeasure")]
		string Measure { get; set; }
    }
}
