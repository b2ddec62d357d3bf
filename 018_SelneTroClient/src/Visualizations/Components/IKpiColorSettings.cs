namespace SelneTro.Client.Visualizations.Components
{
    using Garvovex.Engine.Extensions;
    using Newtonsoft.Json;
    using Garvovex.Engine;

    /// <summary>
    /// The members of <see cref="KpiColorSettings"/>.
    /// </summary>
    public interface IKpiColorSettings : IAbstractStructure
    {
        /// <summary>
        /// This is a KPI-specific enum, separate from the gauge variant.
        /// </summary>
        [JsonProperty("useBaseColors")]
        KpiColorSettingsUseBaseColors UseBaseColors { get; set; }
    }
}
