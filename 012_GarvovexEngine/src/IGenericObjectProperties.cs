/*
 * Declares the JSON shape of a generic object's properties, the counterpart of the layout type
 * named in the PropertiesFor string.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	[JsonObject]
	[PropertiesFor("Garvovex.Engine.GenericObjectLayout")]
	public interface IGenericObjectProperties : IAbstractStructure
	{
		[JsonProperty("qInfo")]
		NxInfo Info { get; set; }

		[JsonProperty("qExtendsId")]
		string ExtendsId { get; set; }

		[JsonProperty("qMetaDef")]
		NxMetaDef MetaDef { get; set; }

		[JsonProperty("qStateName")]
		string StateName { get; set; }
	}
}
