using SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The members of <see cref="TableHyperCubeMeasure"/>.
    /// </summary>
    public interface ITableHyperCubeMeasure : IHyperCubeMeasure
    {
    }
}
