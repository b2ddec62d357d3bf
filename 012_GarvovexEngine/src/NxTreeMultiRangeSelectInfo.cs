using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="INxTreeMultiRangeSelectInfo"/>.
	/// </summary>
	[ValueClass]
	public class NxTreeMultiRangeSelectInfo : INxTreeMultiRangeSelectInfo
	{
		[JsonProperty("qRanges")]
		public IEnumerable<NxTreeRangeSelectInfo> Ranges { get; set; }
	}
}
