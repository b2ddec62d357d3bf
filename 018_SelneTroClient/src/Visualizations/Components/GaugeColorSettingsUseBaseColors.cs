using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The values of GaugeColorSettingsUseBaseColors; each stands in the JSON under its QixName.
    /// </summary>
    public enum GaugeColorSettingsUseBaseColors
    {
        [QixName("measure")]
        Measure
    }
}
