using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="NxExpressionCubeExpr"/>.
	/// </summary>
	[ValueClass]
	public interface INxExpressionCubeExpr : IAbstractStructure
	{
		[JsonProperty("qDef")]
		string Def { get; set; }

		[JsonProperty("qNumFormat")]
		FieldAttributes NumFormat { get; set; }
	}
}
