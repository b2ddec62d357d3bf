using Newtonsoft.Json;
using System.Collections.Generic;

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
    public interface INxTreeMultiRangeSelectInfo
    {
		/// <summary>
		/// The combined ranges to select.
		/// </summary>
		[JsonProperty(PropertyName = "qRanges")]
		IEnumerable<NxTreeRangeSelectInfo> Ranges { get; set; }
    }
}
