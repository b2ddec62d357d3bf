using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.DistributionplotComponents
{
    /// <summary>
    /// The values of PointColorDimensionScheme; each stands in the JSON under its QixName.
    /// </summary>
    public enum PointColorDimensionScheme
    {
        [QixName("dimensionScheme12")]
        DimensionScheme12
    }
}
