using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The members of <see cref="TableMultiline"/>.
    /// </summary>
    public interface ITableMultiline : IAbstractStructure
    {
        /// <summary>
        /// Headers and cells wrap independently, each under its own JSON key.
        /// </summary>
        [JsonProperty("wrapTextInHeaders")]
        bool WrapTextInHeaders { get; set; }

        [JsonProperty("wrapTextInCells")]
        bool WrapTextInCells { get; set; }
    }
}
