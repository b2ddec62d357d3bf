using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The values of DimensionAxisShow; each stands in the JSON under its QixName.
    /// </summary>
    public enum DimensionAxisShow
    {
        [QixName("all")]
        All
    }
}
