using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// A text given as a string expression, e.g. a title: {"qStringExpression": {"qExpr": "..."}}.
	/// </summary>
	[ValueClass]
	public class StringExpressionContainer : AbstractStructure
	{
		public StringExpressionContainer()
		{
		}

		public StringExpressionContainer(string expression)
		{
			StringExpression = new StringExpression { Expr = expression };
		}

		[JsonProperty("qStringExpression")]
		public StringExpression StringExpression { get => Get<StringExpression>("qStringExpression"); set => Set("qStringExpression", value); }
	}
}
