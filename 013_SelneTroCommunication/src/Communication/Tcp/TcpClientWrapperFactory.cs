/*
 * Builds `TC` wrappers through the injected factory, both for connections accepted by a listener
 * and for outgoing connections. Accepting calls `onAccept` and then `onComplete` for one client,
 * routing accept failures to `onAcceptError` and handler failures to `onError`. Connecting creates
 * an IPv4 or dual-mode IPv6 socket, wraps it, connects asynchronously, and closes the client
 * before calling `onError` on failure. The `CODE_ANALYSIS` symbol keeps the conditional
 * `SuppressMessage` attribute in the build.
 */
#define CODE_ANALYSIS
using System;
using SelneTro.ExtendedFramework.Extensions;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net.Sockets;
using System.Reflection;
using SelneTro.Communication.Log;

namespace SelneTro.Communication.Communication.Tcp
{
    internal class TcpClientWrapperFactory<TC> : ITcpClientWrapperFactory<TC> where TC : ITcpClientWrapper
    {
        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;
        private readonly ICommLog _auditLog;
        /// <summary>
        /// Converts the raw `TcpClient` into the wrapper type handed to callbacks.
        /// </summary>
        private readonly Func<TcpClient, TC> _newClient;
        private readonly ICommLog _systemLog;

        public TcpClientWrapperFactory(ICommLogManager commLogManager, Func<TcpClient, TC> newClient)
        {
            if (commLogManager == null) { throw new ArgumentNullException("commLogManager"); }
            if (newClient == null) { throw new ArgumentNullException("newClient"); }

            _auditLog = commLogManager.GetLogger(CommLogFacility.Audit, _declaringType);
            _systemLog = commLogManager.GetLogger(CommLogFacility.System, _declaringType);
            _newClient = newClient;
        }

        public void AcceptTcpClient(TcpListener listener, Action onAccept, Action<TC> onComplete, Action<Exception> onAcceptError, Action<Exception> onError, Action<string, string> progressLogger = null)
        {
            try
            {
                progressLogger?.Invoke("TcpClientWrapperFactory.AcceptTcpClient", "About to begin accepting client");
                // Each call accepts a single connection; the caller must call again to accept the
                // next.
                listener.BeginAcceptTcpClient(result =>
                    {
                        try
                        {
                            progressLogger?.Invoke("TcpClientWrapperFactory.AcceptTcpClient", "About to end accepting client");
                            // If ending the accept or building the wrapper throws, `onAcceptError`
                            // is called and neither `onAccept` nor `onComplete` runs. An exception
                            // from `onAccept` also goes to `onAcceptError`.
                            var client = _newClient(listener.EndAcceptTcpClient(result));
                            progressLogger?.Invoke("TcpClientWrapperFactory.AcceptTcpClient", string.Format(CultureInfo.InvariantCulture, "Created tcp client; {0} <-> {1}", client.LocalEndPoint, client.RemoteEndPoint));
                            onAccept();
                            try
                            {
                                onComplete(client);
                            }
                            catch (Exception ex)
                            {
                                // Only failures inside `onComplete` reach `onError`. The lambda
                                // given to `SafeInvoke` logs the handler's own exception as an
                                // error.
                                onError.SafeInvoke(ex, fatal => { _systemLog.Error("Error handler initialized from BeginAcceptTcpClient has thrown an exception", fatal); });
                            }
                        }
                        catch (Exception ex)
                        {
                            onAcceptError.SafeInvoke(ex, fatal => { _systemLog.Error("Error handler initialized from BeginAcceptTcpClient has thrown an exception", fatal); });
                        }
                    }, this);
            }
            catch (Exception ex)
            {
                // Catches exceptions thrown synchronously by `BeginAcceptTcpClient` itself.
                onAcceptError.SafeInvoke(ex);
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public void NewAndConnectedTcpClient(Uri targetUri, Action<TC> onComplete, Action<Exception> onError, bool dualMode)
        {
            // In dual mode, an IPv6 socket with `DualMode` set can reach both IPv4 and IPv6
            // addresses; otherwise the socket is IPv4 only.
            TcpClient tcpClient = new TcpClient(dualMode ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork);
            if (dualMode)
            {
                tcpClient.Client.DualMode = true;
            }
            var client = _newClient(tcpClient);
            // `BeginConnect` is outside any try, so synchronous exceptions go to the caller rather
            // than to `onError`.
            client.BeginConnect(targetUri.DnsSafeHost, targetUri.Port, result =>
            {
                try
                {
                    client.EndConnect(result);
                }
                catch (Exception e)
                {
                    // Close errors are only logged, so `onError` still receives the original
                    // connect exception.
                    try
                    {
                        client.Close();
                    }
                    catch (Exception ex)
                    {
                        _systemLog.Warn("An error occurred while disposing a tcp client that failed to connect", ex);
                    }
                    onError(e);
                    return;
                }
                try
                {
                    // Exceptions from the debug log or from `onComplete` go to `onError`; an
                    // exception thrown by `onError` itself is not caught here.
                    _auditLog.DebugFormat("Created tcp client; {0} <-> {1}", client.LocalEndPoint, client.RemoteEndPoint);
                    onComplete(client);
                }
                catch (Exception e)
                {
                    onError(e);
                }
            }, client);
        }
    }
}
