using Garvovex.Connectors.SDK.Common.Utilities.EventAggregator.Events;

namespace Garvovex.Connectors.SDK.Common.Utilities.EventAggregator
{
    /// <summary>
    /// Serves the engine's QVX commands of one connection itself: it subscribes to the requests the
    /// Server publishes (RequestReceivedEventProxy) and answers those it handles.
    /// </summary>
    public interface IQvxCommandsController : ISubscriber<RequestReceivedEventProxy>
    {
    }
}
