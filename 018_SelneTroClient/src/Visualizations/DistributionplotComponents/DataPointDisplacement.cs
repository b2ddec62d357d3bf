using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.DistributionplotComponents
{
    /// <summary>
    /// The values of DataPointDisplacement; each stands in the JSON under its QixName.
    /// </summary>
    public enum DataPointDisplacement
    {
        [QixName("none")]
        None
    }
}
