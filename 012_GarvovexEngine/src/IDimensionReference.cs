using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="DimensionReference"/>.
	/// </summary>
	[ValueClass]
	public interface IDimensionReference
	{
		[JsonProperty("qId")]
		string Id { get; set; }

		[JsonProperty("qLabel")]
		string Label { get; set; }
	}
}
