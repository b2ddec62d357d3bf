using SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The members of <see cref="KpiHyperCubeMeasure"/>.
    /// </summary>
    public interface IKpiHyperCubeMeasure : IHyperCubeMeasure
    {
    }
}
