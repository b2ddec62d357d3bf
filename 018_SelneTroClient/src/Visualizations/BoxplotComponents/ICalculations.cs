using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
    /// <summary>
    /// The members of <see cref="Calculations"/>.
    /// </summary>
    public interface ICalculations : IAbstractStructure
    {
        [JsonProperty("auto")]
        bool Auto { get; set; }

        /// <summary>
        /// Mode has only the Tukey member, which is written as "tukey".
        /// </summary>
        [JsonProperty("mode")]
        CalculationModes Mode { get; set; }

        [JsonProperty("parameters")]
        CalculationParameters Parameters { get; set; }
    }
}
