using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The values of ColorModeUseBaseColors; each stands in the JSON under its QixName.
    /// </summary>
    public enum ColorModeUseBaseColors
    {
        [QixName("off")]
        Off
    }
}
