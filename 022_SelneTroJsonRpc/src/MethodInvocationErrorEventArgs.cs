/*
 * Hands a failed remote method call to an event handler, keeping the connection, pending
 * completion source, original request and exception together. A handler reads the error, may mark
 * it handled, or resends the request so its reply completes the same pending task.
 */
using System;
using System.Threading.Tasks;

namespace SelneTro.JsonRpc
{
    [Obsolete("Use try/catch on RPC request.")]
    public class MethodInvocationErrorEventArgs : EventArgs
    {
        private readonly IRpcConnection _session;
        private readonly TaskCompletionSource<Response> _taskCompletionSource;
        private readonly Request _request;
        private readonly MethodInvocationException _exception;

        [Obsolete("Use try/catch on RPC request.")]
        public MethodInvocationErrorEventArgs(IRpcConnection session, TaskCompletionSource<Response> taskCompletionSource, Request request, MethodInvocationException exception)
        {
            _session = session;
            _taskCompletionSource = taskCompletionSource;
            _request = request;
            _exception = exception;
        }

        /// <summary>
        /// Copies every captured field, so derived argument types can wrap an existing instance.
        /// </summary>
        protected internal MethodInvocationErrorEventArgs(MethodInvocationErrorEventArgs e)
        {
            _session = e._session;
            _taskCompletionSource = e._taskCompletionSource;
            _request = e._request;
            _exception = e._exception;
        }

        /// <summary>
        /// Blocks until sending finishes; the cast means only an RpcConnection session works,
        /// others throw InvalidCastException.
        /// </summary>
        [Obsolete("Use try/catch on RPC request.")]
        public void ResendRequest()
        {
            ((RpcConnection)_session).SendAsync(new Request(_request), _taskCompletionSource).GetAwaiter().GetResult();
        }

        [Obsolete("Use try/catch on RPC request.")]
        public bool ErrorHandled { get; set; }

        [Obsolete("Use try/catch on RPC request.")]
        public MethodInvocationException.Error InvocationError
        {
            get { return _exception.InvocationError; }
        }
    }
}
