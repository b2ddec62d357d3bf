using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The values of TextAlignDimensionAlign; each stands in the JSON under its QixName.
    /// </summary>
    public enum TextAlignDimensionAlign
    {
        [QixName("left")]
        Left
    }
}
