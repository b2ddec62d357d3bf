using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The values of MeasureAxisMinMax; each stands in the JSON under its QixName.
    /// </summary>
    public enum MeasureAxisMinMax
    {
        [QixName("min")]
        Min
    }
}
