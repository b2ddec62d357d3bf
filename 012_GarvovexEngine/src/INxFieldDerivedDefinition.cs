using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="NxFieldDerivedDefinition"/>.
	/// </summary>
	[ValueClass]
	public interface INxFieldDerivedDefinition
	{
		[JsonProperty("qName")]
		string Name { get; set; }

		/// <summary>
		/// Expression is a plain string; nothing in this interface parses or checks it.
		/// </summary>
		[JsonProperty("qExpression")]
		string Expression { get; set; }

		[JsonProperty("qTags")]
		IEnumerable<string> Tags { get; set; }
	}
}
