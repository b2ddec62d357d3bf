using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The values of TableTotalsPosition; each stands in the JSON under its QixName.
    /// </summary>
    public enum TableTotalsPosition
    {
        [QixName("noTotals")]
        NoTotals
    }
}
