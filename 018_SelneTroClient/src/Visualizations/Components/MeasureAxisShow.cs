using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The values of MeasureAxisShow; each stands in the JSON under its QixName.
    /// </summary>
    public enum MeasureAxisShow
    {
        [QixName("all")]
        All
    }
}
