/*
 * Holds two int properties, mapped to JSON keys with a leading q added.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{	
	[ValueClass]
	public interface ISize
	{
		[JsonProperty("qcx")]	
		int cx { get; set; }	
		[JsonProperty("qcy")]	
		int cy { get; set; }	
	}
}
