/*
 * HTTP connection parameters, holding the thread pool settings group.
 */
namespace SelneTro.Common.Communication.Server
{
    public interface IServerGlobalParametersHttpConnection
    {
        IServerGlobalParametersHttpConnectionThreadPool ThreadPool { get; }
    }
}
