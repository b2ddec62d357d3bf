using System;
using System.Collections;
using System.Collections.Generic;

namespace SelneTro.Common.Communication.Server
{
    public interface IHTTPConnectionHandlerFactory
    {
        /// <summary>
        /// The multiplier is passed on to the handler, which uses it to set its worker thread
        /// count.
        /// </summary>
        IHTTPConnectionHandler Create(string connectionName, string prefix, IEnumerable<KeyValuePair<string, IRequestHandler>> requestHandlers, bool recordToFile, int nWorkerThreadsMultiplier);
    }

    /// <summary>
    /// Interface to server side of an HTTP connection implementation.
    /// </summary>
    public interface IHTTPConnectionHandler
    {
        string ConnectionName
        {
            get; set;
        }

        /// <summary>Connection-specific HTTP request handlers mapped by their local route names.</summary>
        Dictionary<string, IRequestHandler> RequestHandlers { get; }

        /// <summary>
        /// Handlers move Starting to Started and Stopping to Stopped; only Started handles
        /// requests.
        /// </summary>
        HTTPConnectionHandlerState RunState { get; }

        /// <summary>
        /// Gets an identifier for this connection handler instance.
        /// </summary>
        Guid UniqueID { get; }

        /// <summary>
        /// Frees resources held by this object.
        /// </summary>
        void Dispose();

        /// <summary>
        /// Starts this connection handler.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops this connection handler.
        /// </summary>
        void Stop();
    };

    /// <summary>
    /// Member order fixes the numeric values, Stopped being zero and the default.
    /// </summary>
    public enum HTTPConnectionHandlerState
    {
        Stopped,  /*!< The handler has been stopped, no requests are handled. */
        Stopping, /*!< The handler is stopping, will soon be in Stopped state. */
        Starting, /*!< The handler is starting, will soon be in Started state. */
        Started   /*!< The handler is started and is handling requests. */
    };
}
