using System.Collections.Specialized;

namespace SelneTro.Common.Communication.Server
{
    //
    // Summary:
    //     Provides access to the information in a WebSocket connection request.
    public interface IHttpListenerWebSocketContextWrapper
    {
        //
        // Summary:
        //     Gets the HTTP headers included in the WebSocket connection request.
        //
        // Returns:
        //     The HTTP headers included in the WebSocket connection request.
        NameValueCollection Headers { get; }

        //
        // Summary:
        //     Gets the WebSocket instance used to send and receive WebSocket data.
        //
        // Returns:
        //     A WebSocket instance used to send and receive WebSocket data.
        IWebSocketWrapper WebSocket { get; }
    }
}
