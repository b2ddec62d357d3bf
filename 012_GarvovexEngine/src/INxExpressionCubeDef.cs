using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="NxExpressionCubeDef"/>.
	/// </summary>
	[ValueClass]
	public interface INxExpressionCubeDef : IAbstractStructure
	{
		/// <summary>
		/// If is one ValueExpr shared by every entry in Expression, not one per entry.
		/// </summary>
		[JsonProperty("qIf")]
		ValueExpr If { get; set; }

		[JsonProperty("qExpression")]
		IEnumerable<NxExpressionCubeExpr> Expression { get; set; }
	}
}
