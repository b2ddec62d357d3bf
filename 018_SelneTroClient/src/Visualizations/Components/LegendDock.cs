using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The values of LegendDock; each stands in the JSON under its QixName.
    /// </summary>
    public enum LegendDock
    {
        [QixName("auto")]
        Auto
    }
}
