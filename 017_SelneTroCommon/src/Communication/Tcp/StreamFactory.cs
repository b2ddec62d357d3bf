/*
 * Turns a TCP client's network stream into an AsyncStream, either directly or after a TLS
 * handshake. NegotiateAsClient and NegotiateAsServer each pick the certificates and requirements
 * for their side, then hand begin and end authentication delegates to the shared Negotiate.
 * Negotiate skips TLS for NoSsl; otherwise it wraps the stream in an SslStream, starts the
 * asynchronous handshake and, when the handshake finishes, reports through onComplete or onError.
 * Handshake failures are logged by LogAuth to both the system and audit logs before onError runs.
 */
using System;
using System.Net.Security;
using System.Reflection;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using SelneTro.Common.Communication.Security;
using SelneTro.Common.Security;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.Logging;

namespace SelneTro.Common.Communication.Tcp
{
	public class StreamFactory : IStreamFactory
	{
		private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;
        /// <summary>
        /// Both directions offer only these protocol versions, so a peer that supports none of them
        /// fails the handshake.
        /// </summary>
        private const SslProtocols EnabledSslProtocols = SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12;
        private readonly IEnvironmentWrapper _environment;
        private readonly ISecuritySetup _securitySetup;
        private readonly IQSLog _auditLog;
        private readonly IQSLog _systemLog;

        public StreamFactory(IEnvironmentWrapper environment, IQSLogManager logManager, ISecuritySetup securitySetup)
		{
		    if (environment == null)
		        throw new ArgumentNullException("environment");
            if (logManager == null)
                throw new ArgumentNullException(nameof(logManager));
            if (securitySetup == null)
                throw new ArgumentNullException(nameof(securitySetup));

		    _environment = environment;
            _securitySetup = securitySetup;
            _auditLog = logManager.GetLogger(Facility.Audit, _declaringType);
            _systemLog = logManager.GetLogger(Facility.System, _declaringType);
        }

        public void NegotiateAsClient(ITcpClientWrapper tcpClient, Uri remoteUri, SslConnection sslConnection, Action<AsyncStream> onComplete, Action<Exception> onError)
		{
			//Remove .localdomain if this has been added, because the certificate doesn't contain .localdomain
            //and the host will not match if not removed
		    var targetHost = remoteUri.DnsSafeHost;
			// Example: a DnsSafeHost of "db01.localdomain" becomes "db01", and the log records the
			// shortened name.
			if (targetHost.EndsWith(".localdomain", StringComparison.OrdinalIgnoreCase))
			{
				targetHost = targetHost.Substring(0, targetHost.Length - ".localdomain".Length);
				_auditLog.InfoFormat("Removed {0} from targetHost {1} before doing ssl client authentication", ".localdomain", targetHost);
			}

			if (_auditLog.IsDebugEnabled)
				_auditLog.DebugFormat("Using {0} as targethost for SSL negotiation as client", targetHost);

		    // A client certificate is sent only for FullSsl. Other modes send an empty collection,
		    // so only the server side is authenticated.
		    X509Certificate2Collection clientCertificates =
		        sslConnection == SslConnection.FullSsl
		            ? new X509Certificate2Collection(_securitySetup.ClientContainer.Certificate.MicrosoftCertificate)
		            : new X509Certificate2Collection();
		    // The false argument turns off certificate revocation checking. The SslStream is
		    // passed as the async state.
		    Negotiate("client", tcpClient, remoteUri, sslConnection,
                (ss, callback) => ss.BeginAuthenticateAsClient(targetHost, clientCertificates, EnabledSslProtocols, false, callback, ss),
                (ss, result) => ss.EndAuthenticateAsClient(result), onComplete, onError);
    }

		public void NegotiateAsServer(ITcpClientWrapper tcpClient, X509Certificate2 sslCert, SslConnection sslConnection, Action<AsyncStream> onComplete, Action<Exception> onError)
		{
		    // The server requests a client certificate only for FullSsl, which matches the client
		    // sending one only in that mode.
		    var clientCertRequired = sslConnection == SslConnection.FullSsl;
            Negotiate("server", tcpClient, tcpClient.RemoteUri, sslConnection,
                (ss, callback) => ss.BeginAuthenticateAsServer(sslCert, clientCertRequired, EnabledSslProtocols, false, callback, ss),
                (ss, result) => ss.EndAuthenticateAsServer(result), onComplete, onError);
        }

	    /// <summary>
	    /// The direction string is used only in LogAuth messages. The begin and end delegates are
	    /// the only parts that differ between client and server.
	    /// </summary>
	    private void Negotiate(string direction, ITcpClientWrapper tcpClient, Uri remoteUri, SslConnection sslConnection,
            Action<SslStream, AsyncCallback> beginAuthenticate, Action<SslStream, IAsyncResult> endAuthenticate,
            Action<AsyncStream> onComplete, Action<Exception> onError)
        {
            onError.TryCatch(() =>
            {
                var stream = tcpClient.GetStream();

                // With NoSsl the raw network stream is wrapped as is, and no handshake takes
                // place.
                if (sslConnection == SslConnection.NoSsl)
                {
                    onComplete(new AsyncStream(_environment, stream, remoteUri, tcpClient.LocalEndPoint, tcpClient.RemoteEndPoint));
                    return;
                }

                var ss = new SslStream(stream);
                // On failure the handler reports the error and then disposes the SslStream. With
                // this constructor, disposing the SslStream also closes the inner network stream.
                Action<Exception> localOnError = ex =>
                {
                    onError.SafeInvoke(ex);
                    ss.SafeDispose();
                };

                // This callback runs when the handshake finishes. endAuthenticate rethrows any
                // handshake failure, which is caught below.
                beginAuthenticate(ss, result =>
                {
                    try
                    {
                        endAuthenticate(ss, result);
                    }
                    catch (Exception ex)
                    {
                        LogAuth(ex, direction);
                        localOnError.SafeInvoke(ex);
                        return;
                    }

                    // onComplete runs through localOnError.TryCatch, so a failure while building
                    // or handing over the AsyncStream goes to the same report-and-dispose handler.
                    localOnError.TryCatch(() => onComplete(new AsyncStream(_environment, ss, remoteUri, tcpClient.LocalEndPoint, tcpClient.RemoteEndPoint)));
                });
            });
        }

        private void LogAuth(Exception e, string direction)
        {
            // Example: an AuthenticationException on the server side logs "Failed to authenticate
            // stream as server". Any other exception type gets the "Error during" wording.
            var msg = e is AuthenticationException ? "Failed to authenticate stream as " : "Error during stream authentication as ";
            msg += direction;
            // The system log receives the exception, while the audit log receives only the message
            // text.
            _systemLog.Warn(msg, e);
            _auditLog.Warn(msg);
            if (e.InnerException != null)
                _systemLog.Warn("Above happened because:", e.InnerException);
        }
    }
}
