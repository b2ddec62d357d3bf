using System;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace SelneTro.JsonRpc
{
    /// <summary>
    /// A JSON-RPC connection: requests and their responses, push messages and errors.
    /// </summary>
    public interface IRpcConnection
    {
        Task SendAsync(Request request);
        /// <summary>
        /// continueWith maps the response to T. It defaults to null.
        /// </summary>
        Task<T> SendAsync<T>(Request request, Func<Response, T> continueWith = null);
        T Deserialize<T>(JToken token);
        CancellationToken CancellationToken { get; }

        event EventHandler ConnectionClosingEvent;
        /// <summary>
        /// Raised for messages the server sends without a request.
        /// </summary>
        event EventHandler<PushMessageEventArgs> PushMessageEvent;
        event EventHandler<Response> ResponseEvent;
        /// <summary>
        /// Raised for transport failures, as opposed to error responses.
        /// </summary>
        event EventHandler<CommunicationErrorEventArgs> CommunicationErrorEvent;
    }
}
