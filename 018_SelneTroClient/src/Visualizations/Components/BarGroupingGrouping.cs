using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The values of BarGroupingGrouping; each stands in the JSON under its QixName.
    /// </summary>
    public enum BarGroupingGrouping
    {
        [QixName("grouped")]
        Grouped
    }
}
