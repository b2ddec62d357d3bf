using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
    /// <summary>
    /// The members of <see cref="Elements"/>.
    /// </summary>
    public interface IElements : IAbstractStructure
    {
        /// <summary>
        /// Five of the six parts share BoxElement, a name plus a value expression; only Outliers
        /// has its own type.
        /// </summary>
        [JsonProperty("boxStart")]
        BoxElement BoxStart { get; set; }

        [JsonProperty("boxMiddle")]
        BoxElement BoxMiddle { get; set; }

        [JsonProperty("boxEnd")]
        BoxElement BoxEnd { get; set; }

        [JsonProperty("firstWhisker")]
        BoxElement FirstWhisker { get; set; }

        [JsonProperty("lastWhisker")]
        BoxElement LastWhisker { get; set; }

        [JsonProperty("outliers")]
        Outliers Outliers { get; set; }
    }
}
