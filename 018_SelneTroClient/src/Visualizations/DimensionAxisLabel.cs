using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The values of DimensionAxisLabel; each stands in the JSON under its QixName.
    /// </summary>
    public enum DimensionAxisLabel
    {
        [QixName("auto")]
        Auto
    }
}
