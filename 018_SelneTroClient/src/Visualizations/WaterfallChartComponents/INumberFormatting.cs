using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.WaterfallChartComponents
{
    /// <summary>
    /// The members of <see cref="NumberFormatting"/>.
    /// </summary>
    public interface INumberFormatting : IAbstractStructure
    {
        /// <summary>
        /// global:: binds the name to the engine's FieldAttributes, whatever other FieldAttributes
        /// is in scope.
        /// </summary>
        [JsonProperty("qNumFormat")]
        global::Garvovex.Engine.FieldAttributes NumFormat { get; set; }

        /// <summary>
        /// These two keys match those on HyperCubeMeasureqDef.
        /// </summary>
        [JsonProperty("numFormatFromTemplate")]
        bool NumFormatFromTemplate { get; set; }

        [JsonProperty("isCustomFormatted")]
        bool IsCustomFormatted { get; set; }
    }
}
