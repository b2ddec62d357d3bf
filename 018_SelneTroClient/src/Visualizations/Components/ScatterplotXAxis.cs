using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <inheritdoc cref="IScatterplotXAxis" />
    public class ScatterplotXAxis : MeasureAxis, IScatterplotXAxis
    {

    }
}
