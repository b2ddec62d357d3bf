using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.DistributionplotComponents
{
    /// <summary>
    /// The values of PointColorMode; each stands in the JSON under its QixName.
    /// </summary>
    public enum PointColorMode
    {
        [QixName("primary")]
        Primary
    }
}
