using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Input parameters for trendline calculation. <br />
	/// </summary>
	/// <remarks>
	/// <list type="table">
	/// <item>
    /// <term>As function response (result)</term>
    /// <description>Result for trendline calculation</description>
    /// </item>
    /// <item>
    /// <term>As parameter (request)</term>
    /// <description>Input parameters for trendline calculations</description>
    /// </item>
    /// </list>
    /// </remarks>
	[JsonObject]
	[ValueClass]
    [PropertiesFor("Garvovex.Engine.NxTrendline")]
    public interface INxTrendlineDef : IAbstractStructure
    {
		/// <summary>
		/// Trendline function to calculate.
		/// </summary>
		[JsonProperty(PropertyName = "qType")]
		NxLTrendlineType Type { get; set; }

		/// <summary>
		/// Index of x column for bivariate trendline.
		/// </summary>
		[JsonProperty(PropertyName = "qXColIx")]
		int XColIx { get; set; }

		/// <summary>
		/// Set true to calculate R2. Only for simple trendlines.
		/// </summary>
		[JsonProperty(PropertyName = "qCalcR2")]
		bool CalcR2 { get; set; }

		/// <summary>
		/// If set to continuous, use qMin and qMax as axis range, if not equal to 0.<br />
		/// If set to continuous, also consider the number of intervals and treat categories as equidistant in this mode.
		/// </summary>
		[JsonProperty(PropertyName = "qContinuousXAxis")]
		NxContinuousMode ContinuousXAxis { get; set; }

		/// <summary>
		/// If lasso with multiple ranges has been used, calculate one trendline per combination, or trendlines for each measure? Used also when multiscale charts are active, trendlines then calculated per subchart.
		/// </summary>
		[JsonProperty(PropertyName = "qMultiDimMode")]
		NxTrendlineMode MultiDimMode { get; set; }
    }
}
