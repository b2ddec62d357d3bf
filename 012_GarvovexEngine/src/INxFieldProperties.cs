using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="NxFieldProperties"/>.
	/// </summary>
	[ValueClass]
	public interface INxFieldProperties
	{
		[JsonProperty("qOneAndOnlyOne")]
		bool OneAndOnlyOne { get; set; }
	}
}
