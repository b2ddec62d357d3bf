/*
 * Describes a searchable object by string id and type, with two SearchAttributeArray objects: one
 * for properties and one for dimensions.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchableObject
	{
		[JsonProperty("qId")]
		string Id { get; set; }

		[JsonProperty("qType")]
		string Type { get; set; }

		[JsonProperty("qSearchableProperties")]
		SearchAttributeArray SearchableProperties { get; set; }

		[JsonProperty("qSearchableDimensions")]
		SearchAttributeArray SearchableDimensions { get; set; }
	}
}
