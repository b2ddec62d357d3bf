using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The values of ColorModeMeasureScheme; each stands in the JSON under its QixName.
    /// </summary>
    public enum ColorModeMeasureScheme
    {
        [QixName("sg")]
        Sg
    }
}
