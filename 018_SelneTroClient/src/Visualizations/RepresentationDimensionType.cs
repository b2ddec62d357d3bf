using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The values of RepresentationDimensionType; each stands in the JSON under its QixName.
    /// </summary>
    public enum RepresentationDimensionType
    {
        [QixName("text")]
        Text
    }
}
