using System;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
    /// <summary>
    /// The members of <see cref="SortSettings"/>.
    /// </summary>
    public interface ISortSettings : IAbstractStructure
    {
        /// <summary>
        /// Boolean is System.Boolean, the same type as bool.
        /// </summary>
        [JsonProperty("autoSort")]
        new Boolean AutoSort { get; set; }

        /// <summary>
        /// ElementId has only FirstWhisker, which is written as "firstWhisker".
        /// </summary>
        [JsonProperty("elementId")]
        new SortElementId ElementId { get; set; }

        [JsonProperty("expression")]
        new ValueExpressionContainer Expression { get; set; }

        [JsonProperty("sortCriteria")]
        new SortCriteria SortCriteria { get; set; }
    }
}
