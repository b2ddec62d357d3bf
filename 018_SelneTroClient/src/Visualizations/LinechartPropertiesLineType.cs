using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The values of LinechartPropertiesLineType; each stands in the JSON under its QixName.
    /// </summary>
    public enum LinechartPropertiesLineType
    {
        [QixName("line")]
        Line
    }
}
