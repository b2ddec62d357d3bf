using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The values of GaugeMeasureAxisShow; each stands in the JSON under its QixName.
    /// </summary>
    public enum GaugeMeasureAxisShow
    {
        [QixName("all")]
        All
    }
}
