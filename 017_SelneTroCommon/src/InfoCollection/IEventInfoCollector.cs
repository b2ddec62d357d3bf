namespace SelneTro.Common.InfoCollection
{
    /// <summary>
    /// The info collector that posts event data points to the monitoring endpoint.
    /// </summary>
    public interface IEventInfoCollector : IInfoCollector
    {
    }
}
