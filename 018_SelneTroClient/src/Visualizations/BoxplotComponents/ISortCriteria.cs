using System;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
    /// <summary>
    /// The members of <see cref="SortCriteria"/>.
    /// </summary>
    public interface ISortCriteria : IAbstractStructure
    {
        /// <summary>
        /// The three criteria are floats rather than flags, and no range check is applied here.
        /// </summary>
        [JsonProperty("sortByAscii")]
        float SortByAscii { get; set; }

        [JsonProperty("sortByExpression")]
        float SortByExpression { get; set; }

        [JsonProperty("sortByNumeric")]
        float SortByNumeric { get; set; }
    }
}
