using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The values of DimensionAxisDock; each stands in the JSON under its QixName.
    /// </summary>
    public enum DimensionAxisDock
    {
        [QixName("near")]
        Near
    }
}
