using Newtonsoft.Json;
using System.Collections.Generic;

namespace Garvovex.Engine
{
	/// <summary>
	/// Trendline calculation result. <br />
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
    [LayoutFor("Garvovex.Engine.NxTrendlineDef")]
    public interface INxTrendline : IAbstractStructure
    {
		/// <summary>
		/// Trendline function to calculate.
		/// </summary>
		[JsonProperty(PropertyName = "qType")]
		NxLTrendlineType Type { get; set; }

		/// <summary>
		/// Error from trendline calculation.
		/// </summary>
		[JsonProperty(PropertyName = "qError")]
        NxValidationError Error { get; set; }

		/// <summary>
		/// Best fit coefficients.
		/// </summary>
		[JsonProperty(PropertyName = "qCoeff")]
		IEnumerable<double> Coeff { get; set; }

		/// <summary>
		/// R2 measure.
		/// </summary>
		[JsonProperty(PropertyName = "qR2")]
		double R2 { get; set; }

		/// <summary>
		/// Trendline formulae in expression format. Primarily for debugging purposes.
		/// </summary>
		[JsonProperty(PropertyName = "qExpression")]
		string Expression { get; set; }

		/// <summary>
		/// Index of group the trendline applies to.
		/// </summary>
		[JsonProperty(PropertyName = "qElemNo")]
		int ElemNo { get; set; }
    }
}
