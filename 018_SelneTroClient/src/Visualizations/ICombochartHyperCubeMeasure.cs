using SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The members of <see cref="CombochartHyperCubeMeasure"/>.
    /// </summary>
    public interface ICombochartHyperCubeMeasure : IHyperCubeMeasure
    {
    }
}
