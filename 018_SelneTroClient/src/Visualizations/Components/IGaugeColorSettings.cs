namespace SelneTro.Client.Visualizations.Components
{
    using Garvovex.Engine.Extensions;
    using Newtonsoft.Json;
    using Garvovex.Engine;

    /// <summary>
    /// The members of <see cref="GaugeColorSettings"/>.
    /// </summary>
    public interface IGaugeColorSettings : IAbstractStructure
    {
        /// <summary>
        /// Its one member is Measure; gauge and KPI each keep their own UseBaseColors enum.
        /// </summary>
        [JsonProperty("useBaseColors")]
        GaugeColorSettingsUseBaseColors UseBaseColors { get; set; }
    }
}
