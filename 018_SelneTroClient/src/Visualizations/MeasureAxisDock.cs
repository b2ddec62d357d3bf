using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The values of MeasureAxisDock; each stands in the JSON under its QixName.
    /// </summary>
    public enum MeasureAxisDock
    {
        [QixName("near")]
        Near
    }
}
