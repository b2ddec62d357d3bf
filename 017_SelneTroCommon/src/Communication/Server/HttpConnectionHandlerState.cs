/*
 * Run states of a connection handler: stopped, stopping, starting and started.
 */
namespace SelneTro.Common.Communication.Server
{
    public enum HttpConnectionHandlerState
    {
        Stopped,
        Stopping,
        Starting,
        Started
    }
}
