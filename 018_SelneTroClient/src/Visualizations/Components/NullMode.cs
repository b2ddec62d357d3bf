using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The values of NullMode; each stands in the JSON under its QixName.
    /// </summary>
    public enum NullMode
    {
        [QixName("gap")]
        Gap
    }
}
