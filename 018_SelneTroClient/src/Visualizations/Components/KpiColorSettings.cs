namespace SelneTro.Client.Visualizations.Components
{
    using Garvovex.Engine.Extensions;
    using Newtonsoft.Json;
    using Garvovex.Engine;

    /// <summary>
    /// A class representing the kpi color settings.
    /// </summary>
    public class KpiColorSettings : AbstractStructure, IKpiColorSettings
    {
        /// <summary>
        /// Gets or sets which base colors to use.
        /// </summary>
        [JsonProperty("useBaseColors")]
        public KpiColorSettingsUseBaseColors UseBaseColors
        {
            get { return Get<KpiColorSettingsUseBaseColors>("useBaseColors"); }
            set { Set("useBaseColors", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KpiColorSettings"/> class.
        /// </summary>
        public KpiColorSettings()
        {
            // Base colors default to Measure, matching GaugeColorSettings.
            Set("useBaseColors", KpiColorSettingsUseBaseColors.Measure);
        }
    }
}
