using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The values of TextImageBackgroundDefPosition; each stands in the JSON under its QixName.
    /// </summary>
    public enum TextImageBackgroundDefPosition
    {
        [QixName("topLeft")]
        TopLeft
    }
}
