using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The values of KpiColorSettingsUseBaseColors; each stands in the JSON under its QixName.
    /// </summary>
    public enum KpiColorSettingsUseBaseColors
    {
        [QixName("measure")]
        Measure
    }
}
