namespace SelneTro.Client.Visualizations.Components
{
    /// <inheritdoc cref="IScatterplotYAxis" />
    public class ScatterplotYAxis : MeasureAxis, IScatterplotYAxis
    {

    }
}
