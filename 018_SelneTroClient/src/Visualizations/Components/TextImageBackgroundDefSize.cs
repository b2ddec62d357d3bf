using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The values of TextImageBackgroundDefSize; each stands in the JSON under its QixName.
    /// </summary>
    public enum TextImageBackgroundDefSize
    {
        [QixName("auto")]
        Auto
    }
}
