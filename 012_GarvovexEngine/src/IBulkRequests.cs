using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="BulkRequests"/>.
	/// </summary>
	[ValueClass]
	public interface IBulkRequests
	{
		[JsonProperty("qOperations")]
		IEnumerable<BulkOp> Operations { get; set; }
	}
}
