using System.Collections.Generic;
using Newtonsoft.Json;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="ValueExpression"/>.
	/// </summary>
	[ValueClass]
	public interface IValueExpression : IAbstractStructure
	{
		[JsonProperty("qExpr")]
		string Expr { get; set; }
	}
}
