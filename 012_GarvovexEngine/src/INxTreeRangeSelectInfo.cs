using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Range selection data for dimensions and measures.<br />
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
    public interface INxTreeRangeSelectInfo
    {
		/// <summary>
		/// The range to select.
		/// </summary>
		[JsonProperty(PropertyName = "qRange")]
		Range Range { get; set; }

		/// <summary>
		/// The ix of the measure to use as range.
		/// </summary>
		[JsonProperty(PropertyName = "qMeasureIx")]
		int MeasureIx { get; set; }

		/// <summary>
		/// The ix of the dimension to select in. It is guaranteed that the ranges come from different dimensions, and when enhanced selections to master items are supported, any enhanced selector is guaranteed to not require double simultaneous selection.<br />
		/// For recursive dimensions, currently qDimensionIx is omitted, and the ranges must point out only the last tree element (which is what matches the measure).
		/// </summary>
		[JsonProperty(PropertyName = "qDimensionIx")]
		int DimensionIx { get; set; }
    }
}
