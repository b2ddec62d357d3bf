using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="NxFieldDescriptor"/>.
	/// </summary>
	[ValueClass]
	public interface INxFieldDescriptor
	{
		[JsonProperty("qName")]
		string Name { get; set; }

		[JsonProperty("qExpr")]
		string Expr { get; set; }
	}
}
