using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The values of KpiPropertiesTextAlign; each stands in the JSON under its QixName.
    /// </summary>
    public enum KpiPropertiesTextAlign
    {
        [QixName("center")]
        Center
    }
}
