/*
 * Declares the JSON properties of a variable, including its name, comment, definition, number
 * presentation and constraints.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	[JsonObject]
	[PropertiesFor("Garvovex.Engine.GenericVariableLayout")]
	public interface IGenericVariableProperties : IAbstractStructure
	{
		[JsonProperty("qInfo")]
		NxInfo Info { get; set; }

		[JsonProperty("qMetaDef")]
		NxMetaDef MetaDef { get; set; }

		[JsonProperty("qName")]
		string Name { get; set; }

		[JsonProperty("qComment")]
		string Comment { get; set; }

		[JsonProperty("qNumberPresentation")]
		FieldAttributes NumberPresentation { get; set; }

		[JsonProperty("qIncludeInBookmark")]
		bool IncludeInBookmark { get; set; }

		[JsonProperty("qDefinition")]
		string Definition { get; set; }

		[JsonProperty("qConstraints")]
		GenericVariableConstraints Constraints { get; set; }
	}
}
