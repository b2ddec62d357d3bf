using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The members of <see cref="TableTotals"/>.
    /// </summary>
    public interface ITableTotals : IAbstractStructure
    {
        [JsonProperty("show")]
        bool Show { get; set; }

        /// <summary>
        /// TableTotalsPosition names only NoTotals, written as "noTotals"; Show is a separate flag.
        /// </summary>
        [JsonProperty("position")]
        TableTotalsPosition Position { get; set; }

        [JsonProperty("label")]
        string Label { get; set; }
    }
}
