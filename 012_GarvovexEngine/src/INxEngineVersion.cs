using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="NxEngineVersion"/>.
	/// </summary>
	[ValueClass]
	public interface INxEngineVersion
	{
		[JsonProperty("qComponentVersion")]
		string ComponentVersion { get; set; }
	}
}
