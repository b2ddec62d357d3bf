using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The values of TextAlignMeasureAlign; each stands in the JSON under its QixName.
    /// </summary>
    public enum TextAlignMeasureAlign
    {
        [QixName("left")]
        Left
    }
}
