using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IGenericDerivedDefinitionEntry"/>.
	/// </summary>
	[ValueClass]
	public class GenericDerivedDefinitionEntry : IGenericDerivedDefinitionEntry
	{
		[JsonProperty("qProperties")]
		public GenericDerivedDefinitionProperties Properties { get; set; }
	}
}
