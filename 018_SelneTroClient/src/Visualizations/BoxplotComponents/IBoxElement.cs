using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
    /// <summary>
    /// The members of <see cref="BoxElement"/>.
    /// </summary>
    public interface IBoxElement : IAbstractStructure
    {
        /// <summary>
        /// The name is a string expression and the value a value expression, each wrapped in its
        /// own container.
        /// </summary>
        [JsonProperty("name")]
        StringExpressionContainer Name { get; set; }

        [JsonProperty("expression")]
        ValueExpressionContainer Expression { get; set; }
    }
}
