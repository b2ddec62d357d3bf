/*
 * Pairs a node request with its response and records the execution and queue times.
 */
namespace Garvovex.Printing.Sense.Core
{
    public interface IContentResponse
    {
        IContentNodeRequest Request { get; }
        IContentNodeResponse Response { get; }
        int ExecutionTime { get; }
        int QueueTime { get; }
    }
}
