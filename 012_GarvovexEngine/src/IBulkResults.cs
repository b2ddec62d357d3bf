using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="BulkResults"/>.
	/// </summary>
	[ValueClass]
	public interface IBulkResults
	{
		[JsonProperty("qResults")]
		IEnumerable<BulkResult> Results { get; set; }
	}
}
