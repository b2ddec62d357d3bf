using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The members of <see cref="ScatterplotXAxis"/>.
    /// </summary>
    public interface IScatterplotXAxis : IMeasureAxis
    {
    }
}
