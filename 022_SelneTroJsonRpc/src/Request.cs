using System.Collections.Generic;
using System.Threading;

namespace SelneTro.JsonRpc
{
    /// <summary>
    /// A JSON-RPC 2.0 call on the object with the given handle; each request gets its own id.
    /// </summary>
    public class Request
    {
        private static int _lastId;

        public Request(int handle, string method, params object[] parameters)
        {
            Id = Interlocked.Increment(ref _lastId);
            Handle = handle;
            Method = method;
            Parameters = parameters ?? new object[0];
        }

        /// <summary>
        /// The same call again, under the same id.
        /// </summary>
        protected internal Request(Request request)
        {
            Id = request.Id;
            Handle = request.Handle;
            Method = request.Method;
            Parameters = request.Parameters;
        }

        public int Id { get; }
        public int Handle { get; }
        public string Method { get; }
        public object[] Parameters { get; }

        /// <summary>
        /// The message as it is sent.
        /// </summary>
        public virtual object Call => new Dictionary<string, object>
        {
            { "jsonrpc", "2.0" },
            { "id", Id },
            { "method", Method },
            { "handle", Handle },
            { "params", Parameters }
        };
    }
}
