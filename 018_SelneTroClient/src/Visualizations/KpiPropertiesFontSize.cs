using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The values of KpiPropertiesFontSize; each stands in the JSON under its QixName.
    /// </summary>
    public enum KpiPropertiesFontSize
    {
        [QixName("m")]
        M
    }
}
