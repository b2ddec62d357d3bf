using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// A number given as a value expression, e.g. an axis minimum: {"qValueExpression": {"qExpr": "=0"}}.
	/// </summary>
	[ValueClass]
	public class ValueExpressionContainer : AbstractStructure
	{
		public ValueExpressionContainer()
		{
		}

		public ValueExpressionContainer(double value)
		{
			ValueExpression = value;
		}

		[JsonProperty("qValueExpression")]
		public ValueExpression ValueExpression { get => Get<ValueExpression>("qValueExpression"); set => Set("qValueExpression", value); }
	}
}
