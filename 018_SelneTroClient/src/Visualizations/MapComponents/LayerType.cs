using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.MapComponents
{
    /// <summary>
    /// The values of LayerType; each stands in the JSON under its QixName.
    /// </summary>
    public enum LayerType
    {
        [QixName("polygon")]
        Polygon,
        [QixName("point")]
        Point,
        [QixName("polygon3")]
        Polygon3
    }
}
