using SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The members of <see cref="WaterfallChartHyperCubeMeasure"/>.
    /// </summary>
    public interface IWaterfallChartHyperCubeMeasure : IHyperCubeMeasure
    {
    }
}
