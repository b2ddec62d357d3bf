using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The values of Orientation; each stands in the JSON under its QixName.
    /// </summary>
    public enum Orientation
    {
        [QixName("vertical")]
        Vertical
    }
}
