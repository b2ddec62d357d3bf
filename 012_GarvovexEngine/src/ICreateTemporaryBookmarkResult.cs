using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="CreateTemporaryBookmarkResult"/>.
	/// </summary>
	[ValueClass]
	public interface ICreateTemporaryBookmarkResult
	{
		[JsonProperty("qId")]
		string Id { get; set; }

		[JsonProperty("qReturn")]
		bool Return { get; set; }
	}
}
