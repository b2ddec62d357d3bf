using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The values of ColorModeDimensionScheme; each stands in the JSON under its QixName.
    /// </summary>
    public enum ColorModeDimensionScheme
    {
        [QixName("dimensionScheme12")]
        DimensionScheme12
    }
}
