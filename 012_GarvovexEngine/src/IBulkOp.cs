using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="BulkOp"/>.
	/// </summary>
	[ValueClass]
	public interface IBulkOp
	{
		[JsonProperty("qMethod")]
		string Method { get; set; }

		[JsonProperty("qId")]
		string Id { get; set; }

		[JsonProperty("qTarget")]
		BulkOpTarget Target { get; set; }

		/// <summary>
		/// Args is free JSON whose shape depends on Method; nothing here checks it.
		/// </summary>
		[JsonProperty("qArgs")]
		JsonObject Args { get; set; }
	}
}
