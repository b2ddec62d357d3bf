using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="BulkResult"/>.
	/// </summary>
	[ValueClass]
	public interface IBulkResult
	{
		[JsonProperty("qError")]
		NxLocalizedErrorCode Error { get; set; }

		[JsonProperty("qErrorMsg")]
		string ErrorMsg { get; set; }

		/// <summary>
		/// Holds the error code and message next to the raw request output as JSON.
		/// </summary>
		[JsonProperty("qRequestOutput")]
		JsonObject RequestOutput { get; set; }
	}
}
