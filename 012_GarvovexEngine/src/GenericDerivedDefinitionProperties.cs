using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IGenericDerivedDefinitionProperties"/>.
	/// </summary>
	[ValueClass]
	public class GenericDerivedDefinitionProperties : IGenericDerivedDefinitionProperties
	{
		[JsonProperty("qInfo")]
		public NxInfo Info { get; set; }

		[JsonProperty("qDerivedDefinition")]
		public NxDerivedDefinition DerivedDefinition { get; set; }

		[JsonProperty("qMetaDef")]
		public NxMetaDef MetaDef { get; set; }
	}
}
