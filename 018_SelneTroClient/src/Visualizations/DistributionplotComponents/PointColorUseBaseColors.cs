using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.DistributionplotComponents
{
    /// <summary>
    /// The values of PointColorUseBaseColors; each stands in the JSON under its QixName.
    /// </summary>
    public enum PointColorUseBaseColors
    {
        [QixName("off")]
        Off
    }
}
