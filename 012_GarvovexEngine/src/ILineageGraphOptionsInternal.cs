using System.Collections.Generic;
using Newtonsoft.Json;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="LineageGraphOptionsInternal"/>.
	/// </summary>
	[ValueClass]
	public interface ILineageGraphOptionsInternal
	{
		[JsonProperty("qType")]
		LineageGraphType Type { get; set; }
	}
}
