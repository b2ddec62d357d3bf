namespace SelneTro.Client.Visualizations.Components
{
    using Garvovex.Engine.Extensions;
    using Newtonsoft.Json;
    using Garvovex.Engine;

    /// <summary>
    /// A class representing the gauge color settings.
    /// </summary>
    public class GaugeColorSettings : AbstractStructure, IGaugeColorSettings
    {
        /// <summary>
        /// Gets or sets which base colors to use.
        /// </summary>
        [JsonProperty("useBaseColors")]
        public GaugeColorSettingsUseBaseColors UseBaseColors
        {
            get { return Get<GaugeColorSettingsUseBaseColors>("useBaseColors"); }
            set { Set("useBaseColors", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GaugeColorSettings"/> class.
        /// </summary>
        public GaugeColorSettings()
        {
            // Base colors default to Measure, the same default as KpiColorSettings.
            Set("useBaseColors", GaugeColorSettingsUseBaseColors.Measure);
        }
    }
}
