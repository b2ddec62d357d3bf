using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The values of MapBackgroundLayerType; each stands in the JSON under its QixName.
    /// </summary>
    public enum MapBackgroundLayerType
    {
        [QixName("XYZ")]
        XYZ
    }
}
