using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The values of ColorModeMode; each stands in the JSON under its QixName.
    /// </summary>
    public enum ColorModeMode
    {
        [QixName("primary")]
        Primary
    }
}
