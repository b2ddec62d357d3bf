/*
 * States a request context can be in, from Arrived through Running to Served, FailedToServe,
 * InvalidConnection or Error.
 */
namespace SelneTro.Common.Communication.Server
{
    public enum ContextState
    {
        Arrived,
        Running,
        InvalidConnection,
        Served,
        FailedToServe,
        Error
    }
}
