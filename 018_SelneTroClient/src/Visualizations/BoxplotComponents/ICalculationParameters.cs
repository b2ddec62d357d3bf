using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
    /// <summary>
    /// The members of <see cref="CalculationParameters"/>.
    /// </summary>
    public interface ICalculationParameters : IAbstractStructure
    {
        /// <summary>
        /// Fractiles and Tukey are floats and StdDev is an int, so a fractional StdDev cannot be
        /// stored.
        /// </summary>
        [JsonProperty("fractiles")]
        float Fractiles { get; set; }

        [JsonProperty("stdDev")]
        int StdDev { get; set; }

        [JsonProperty("tukey")]
        float Tukey { get; set; }
    }
}
