/*
 * Produces wrapped TCP clients in two ways: by accepting an incoming connection from a listener,
 * or by opening an outgoing connection to a URI. Each raw TcpClient is wrapped by the newClient
 * delegate given at construction. Both methods are asynchronous. Results come back through
 * onComplete, and failures from starting, finishing or handing over the connection go to onError.
 * Connection failures are logged and close the half-made client.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Sockets;
using System.Reflection;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.Logging;

namespace SelneTro.Common.Communication.Tcp
{
    internal class TcpClientWrapperFactory<TC> : ITcpClientWrapperFactory<TC> where TC : ITcpClientWrapper
    {
        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;
        private readonly Func<TcpClient, TC> _newClient;
        private readonly IQSLog _auditLog;
        private readonly IQSLog _systemLog;

        public TcpClientWrapperFactory(IQSLogManager logManager, Func<TcpClient, TC> newClient)
        {
            if (logManager == null)
                throw new ArgumentNullException(nameof(logManager));
            if (newClient == null)
                throw new ArgumentNullException(nameof(newClient));
            _auditLog = logManager.GetLogger(Facility.Audit, _declaringType);
            _systemLog = logManager.GetLogger(Facility.System, _declaringType);
            _newClient = newClient;
        }

        /// <summary>
        /// Each call accepts a single connection, so the caller has to call again to accept the
        /// next one. The outer catch covers BeginAcceptTcpClient throwing synchronously.
        /// </summary>
        public void AcceptTcpClient(TcpListener listener, Action<TC> onComplete, Action<Exception> onError)
        {
            try
            {
                listener.BeginAcceptTcpClient(result =>
                {
                    try
                    {
                        // EndAcceptTcpClient, the wrapping delegate and onComplete all run inside
                        // this try, so an exception from any of them is sent to onError.
                        var client = _newClient(listener.EndAcceptTcpClient(result));
                        onComplete(client);
                    }
                    catch (Exception ex)
                    {
                        // The second argument logs any exception thrown by onError itself, since
                        // nothing else would observe it on the callback thread.
                        onError.SafeInvoke(ex,
                            fatal => _systemLog.Error("Error handler initialized from BeginAcceptTcpClient has thrown an exception", fatal));
                    }
                }, this);
            }
            catch (Exception ex)
            {
                onError.SafeInvoke(ex);
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public void NewAndConnectedTcpClient(Uri targetUri, Action<TC> onComplete, Action<Exception> onError)
        {
            // The wrapper is created before connecting, and BeginConnect is called on the wrapper
            // rather than on the raw TcpClient.
            var client = _newClient(new TcpClient());
            client.BeginConnect(targetUri.Host, targetUri.Port, result =>
            {
                try
                {
                    client.EndConnect(result);
                }
                catch (Exception connectException)
                {
                    try
                    {
                        // A client that failed to connect is closed here. A failure during Close
                        // is only logged, so onError still receives the original connect
                        // exception.
                        client.Close();
                    }
                    catch (Exception connectDisposeException)
                    {
                        _systemLog.Warn("An error occurred while disposing a tcp client that failed to connect", connectDisposeException);
                    }
                    onError(connectException);
                    return;
                }

                try
                {
                    // The endpoints are read only after EndConnect succeeds, when both are known.
                    _auditLog.DebugFormat("Created tcp client; {0} <-> {1}", client.LocalEndPoint, client.RemoteEndPoint);
                    onComplete(client);
                }
                catch (Exception ex)
                {
                    // Reached when logging or onComplete throws, so onError can run after
                    // onComplete has already started.
                    onError(ex);
                }
            }, client);
        }
    }
}
