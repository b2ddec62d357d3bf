namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The members of <see cref="ScatterplotYAxis"/>.
    /// </summary>
    public interface IScatterplotYAxis : IMeasureAxis
    {
    }
}
