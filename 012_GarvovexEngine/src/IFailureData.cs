using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="FailureData"/>.
	/// </summary>
	[ValueClass]
	public interface IFailureData
	{
		[JsonProperty("qErrors")]
		IEnumerable<ReloadError> Errors { get; set; }
	}
}
