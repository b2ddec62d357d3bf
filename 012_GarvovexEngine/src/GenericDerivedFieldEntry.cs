using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IGenericDerivedFieldEntry"/>.
	/// </summary>
	[ValueClass]
	public class GenericDerivedFieldEntry : IGenericDerivedFieldEntry
	{
		[JsonProperty("qProperties")]
		public GenericDerivedFieldsProperties Properties { get; set; }
	}
}
