/*
 * Holds one boxplot element as a name plus a value expression, stored under the keys "name" and
 * "expression" through the Set and Get methods inherited from AbstractStructure.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
	/// <inheritdoc cref="IBoxElement" />
	public class BoxElement : AbstractStructure, IBoxElement
	{
		public BoxElement()
		{
			// Every new element starts with an empty name container and its own separate
			// expression container.
			Set("name", new StringExpressionContainer(""));
			Set("expression", new ValueExpressionContainer());
		}

		/// <inheritdoc cref="IBoxElement.Name" />
		[JsonProperty("name")]
		public StringExpressionContainer Name { get { return Get<StringExpressionContainer>("name"); } set { Set("name", value); } }

		/// <inheritdoc cref="IBoxElement.Expression" />
		[JsonProperty("expression")]
		public ValueExpressionContainer Expression { get { return Get<ValueExpressionContainer>("expression"); } set { Set("expression", value); } }
	}
}
