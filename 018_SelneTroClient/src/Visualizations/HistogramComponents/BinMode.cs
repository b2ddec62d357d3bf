using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.HistogramComponents
{
    /// <summary>
    /// The values of BinMode; each stands in the JSON under its QixName.
    /// </summary>
    public enum BinMode
    {
        [QixName("maxCount")]
        MaxCount
    }
}
