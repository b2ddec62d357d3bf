using SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The members of <see cref="TableHyperCubeDimension"/>.
    /// </summary>
    public interface ITableHyperCubeDimension : IHyperCubeDimension
    {
    }
}
