/*
 * Turns a connected TCP client into an `AsyncStream`, optionally wrapping it in an `SslStream` and
 * running the TLS handshake as client or server. The public `NegotiateAs…` methods prepare the
 * target host, the certificates and the begin/end handshake delegates. `Negotiate` then runs the
 * common path: get the raw stream, return it directly for NoSsl, otherwise pick a
 * certificate-validation callback, begin the handshake and finish it in the async callback. The
 * result goes to `onComplete`, or the exception goes to `onError`. Handshake failures are written
 * to both the audit and system logs, and only TLS 1.1 and 1.2 are offered.
 */
using System;
using SelneTro.ExtendedFramework.Extensions;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Reflection;
using System.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using SelneTro.Communication.Log;
using SelneTro.Communication.Security;
using SelneTro.Communication.Security.Certificates;
using SelneTro.Communication.Communication.Security;

namespace SelneTro.Communication.Communication.Tcp
{
    public class StreamFactory : IStreamFactory
    {
        private readonly IEnvironmentWrapper _environment;
        private readonly ICertSetup _certSetup;
        private readonly ICommLog _auditLog;
        private readonly ICommLog _systemLog;
        /// <summary>
        /// Resolves to `StreamFactory`; it is used as the source type when fetching both loggers.
        /// </summary>
        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;

        /// <summary>
        /// All three dependencies are required, and the two loggers are fetched once here.
        /// </summary>
        public StreamFactory(IEnvironmentWrapper environment, ICommLogManager commLogManager, ICertSetup certSetup)
        {
            if (environment == null) { throw new ArgumentNullException("environment"); }
            if (commLogManager == null) { throw new ArgumentNullException("commLogManager"); }
            if (certSetup == null) { throw new ArgumentNullException("certSetup"); }

            _environment = environment;
            _certSetup = certSetup;
            _auditLog = commLogManager.GetLogger(CommLogFacility.Audit, _declaringType);
            _systemLog = commLogManager.GetLogger(CommLogFacility.System, _declaringType);
        }

        /// <summary>
        /// Starts the negotiation of the client side of the connection.
        /// </summary>
        /// <param name="tcpClient" />
        ///   The <see cref="TcpClient" /> for which to start the negotiation.
        /// <param name="sslConnection" />
        ///   Flag indicating whether SSL should be used or not.  
        /// <param name="certificateValidation">
        /// <param name="certificateCollection">
        ///   Collection of X509 certificates to include as a part of the client certificate collection.
        /// <param name="onComplete">
        ///   Callback action to invoke upon completion of the negotiation.
        /// <param name="onError">
        ///   Callback action to invoke upon an error during the negotiation. 
        /// </param>
        public void NegotiateAsClient(ITcpClientWrapper tcpClient, Uri remoteUri, SslConnection sslConnection, bool certificateValidation, X509Certificate2Collection certificateCollection, Action<AsyncStream> onComplete, Action<Exception> onError)
        {
            // Allows no SSL policy errors, so when validation is on, any error in the server
            // certificate fails the handshake.
            NegotiateAsClient(tcpClient, remoteUri, sslConnection, SslPolicyErrors.None, certificateValidation, certificateCollection, onComplete, onError);
        }

        /// <summary>
        /// Starts the negotiation of the client side of the connection.
        /// </summary>
        /// <param name="tcpClient" />
        ///   The <see cref="TcpClient" /> for which to start the negotiation.
        /// <param name="sslConnection" />
        ///   Flag indicating whether SSL should be used or not.  
        /// <param name="certificateValidation">
        /// <param name="certificateCollection">
        ///   Collection of X509 certificates to include as a part of the client certificate collection.
        /// <param name="onComplete">
        ///   Callback action to invoke upon completion of the negotiation.
        /// <param name="onError">
        ///   Callback action to invoke upon an error during the negotiation. 
        /// </param>
        public void NegotiateAsClient(
            ITcpClientWrapper tcpClient,
            Uri remoteUri,
            SslConnection sslConnection,
            SslPolicyErrors allowedSslPolicyErrors,
            bool certificateValidation,
            X509Certificate2Collection certificateCollection,
            Action<AsyncStream> onComplete,
            Action<Exception> onError)
        {
            string targetHost = remoteUri.DnsSafeHost;
            // The suffix is removed case-insensitively, e.g. "srv.LocalDomain" becomes "srv", and
            // the shortened name is used as the TLS target host.
            if (targetHost.EndsWith(".localdomain", StringComparison.OrdinalIgnoreCase))
            {
                targetHost = targetHost.Substring(0, targetHost.Length - ".localdomain".Length);
                _auditLog.InfoFormat("Removed {0} from targetHost {1} before doing ssl client authentication", ".localdomain", targetHost);
            }
            if (_auditLog.IsDebugEnabled)
            {
                _auditLog.DebugFormat("Using {0} as targethost for SSL negotiation as client", targetHost);
            }

            // Prepare client certificate collection before ssl negotiation
            X509Certificate2Collection clientCertificates = new X509Certificate2Collection();
            if (sslConnection != SslConnection.FullSsl)
            {
                // For SSL settings other than FullSsl, just add passed certificate collection
                if (certificateCollection != null)
                {
                    clientCertificates.AddRange(certificateCollection);
                }
            }
            else
            {
                // For FullSsl connection, also add Garvovex Sense client certificates to the client certificate collection
                // if available.
                if (certificateCollection != null)
                {
                    clientCertificates.AddRange(certificateCollection);
                }
                // Each certificate found in the client container is added through its
                // `MicrosoftCertificate`, after any caller-supplied certificates.
                foreach (var selneTroCert in _certSetup.FindAllSenseCerts(_certSetup.ClientContainer.Type, false))
                {
                    clientCertificates.Add(selneTroCert.MicrosoftCertificate);
                }
            }

            // The `SslStream` itself is passed as the async state. The `false` argument turns off
            // certificate revocation checking for this handshake.
            Negotiate(
                Direction.Client,
                tcpClient,
                remoteUri,
                sslConnection,
                allowedSslPolicyErrors,
                certificateValidation,
                (ss, callback) => ss.BeginAuthenticateAsClient(
                    targetHost,
                    clientCertificates,
                    SslProtocols.Tls11 | SslProtocols.Tls12,
                    false,
                    callback,
                    ss),
                (ss, result) => ss.EndAuthenticateAsClient(result),
                onComplete,
                onError
                );
        }

        /// <summary>
        /// Starts the negotiation of the server side of the connection.
        /// </summary>
        /// <param name="tcpClient" />
        ///   The <see cref="TcpClient" /> for which to start the negotiation.
        /// <param name="sslCert">
        ///   The X509 certificate to use for the negotiation.
        /// <param name="sslConnection" />
        ///   Flag indicating whether SSL should be used or not.  
        /// <param name="onComplete">
        ///   Callback action to invoke upon completion of the negotiation.
        /// <param name="onError">
        ///   Callback action to invoke upon an error during the negotiation. 
        /// </param>
        public void NegotiateAsServer(
            ITcpClientWrapper tcpClient,
            X509Certificate2 sslCert,
            SslConnection sslConnection,
            Action<AsyncStream> onComplete,
            Action<Exception> onError,
            Action<string, string> progressLogger = null)
        {
            // A client certificate is demanded only for `FullSsl`.
            bool clientCertRequired = sslConnection == SslConnection.FullSsl;

            // The server side always validates and allows no policy errors; the URI used for the
            // stream and progress messages comes from the client's remote endpoint.
            Negotiate(
                Direction.Server,
                tcpClient,
                tcpClient.RemoteUri,
                sslConnection,
                SslPolicyErrors.None,
                true,
                (ss, callback) => ss.BeginAuthenticateAsServer(
                    sslCert,
                    clientCertRequired,
                    SslProtocols.Tls11 | SslProtocols.Tls12,
                    false,
                    callback,
                    ss),
                (ss, result) => ss.EndAuthenticateAsServer(result),
                onComplete,
                onError,
                progressLogger);
        }

        private void Negotiate(
            Direction direction,
            ITcpClientWrapper tcpClient,
            Uri remoteUri,
            SslConnection sslConnection,
            SslPolicyErrors allowedSslPolicyErrors,
            bool certificateValidation,
            Action<SslStream, AsyncCallback> beginAuthenticate,
            Action<SslStream, IAsyncResult> endAuthenticate,
            Action<AsyncStream> onComplete,
            Action<Exception> onError,
            Action<string, string> progressLogger = null)
        {
            onError.TryCatch(() =>
            {
                progressLogger?.Invoke("StreamFactory.Negotiate", $"About to get client stream. URI={remoteUri}");
                Stream baseStream = tcpClient.GetStream();
                // NoSsl: the raw network stream is handed over at once, with no handshake and no
                // certificate check.
                if (sslConnection == SslConnection.NoSsl)
                {
                    progressLogger?.Invoke("StreamFactory.Negotiate", $"No SSL, about to complete and return for URI={remoteUri}");
                    onComplete(new AsyncStream(_environment, baseStream, remoteUri, tcpClient.LocalEndPoint, tcpClient.RemoteEndPoint));
                    return;
                }
                progressLogger?.Invoke("StreamFactory.Negotiate", $"About to create SSL stream. URI={remoteUri}");
                SslStream sslStream = direction == Direction.Client
                    ? GetClientSslStream(baseStream, certificateValidation, allowedSslPolicyErrors)
                    : GetServerSslStream(baseStream, certificateValidation, sslConnection);

                // Reports the error and then disposes the `SslStream`. The streams here are
                // created with `leaveInnerStreamOpen` false, so the underlying network stream is
                // closed as well.
                Action<Exception> localOnError = ex =>
                {
                    onError.SafeInvoke(ex);
                    sslStream.SafeDispose();
                };

                progressLogger?.Invoke("StreamFactory.Negotiate", $"About to begin authenticate. URI={remoteUri}");

                beginAuthenticate(
                    sslStream,
                    result =>
                    {
                        // `EndAuthenticate…` throws when the handshake failed. The failure is
                        // logged, reported through `localOnError`, and the `return` keeps
                        // `onComplete` from running.
                        try
                        {
                            progressLogger?.Invoke("StreamFactory.Negotiate", $"About to end authenticate. URI={remoteUri}");
                            endAuthenticate(sslStream, result);
                        }
                        catch (Exception ex)
                        {
                            LogAuth(ex, direction);
                            localOnError.SafeInvoke(ex);
                            return;
                        }
                        progressLogger?.Invoke("StreamFactory.Negotiate", $"SSL authentication completed, about to complete and return. URI={remoteUri}");
                        // If `onComplete` throws, its exception is passed to `localOnError`, which
                        // also disposes the authenticated stream.
                        localOnError.TryCatch(() =>
                        {
                             onComplete(new AsyncStream(_environment, sslStream, remoteUri, tcpClient.LocalEndPoint, tcpClient.RemoteEndPoint));
                        });

                    });
            });
        }

        /// <summary>
        /// With validation off, any server certificate is accepted. Otherwise the errors must be a
        /// subset of the allowed ones. For example, errors = `RemoteCertificateNameMismatch` with
        /// allowed = None gives Mismatch != None and is rejected; with allowed = Mismatch they are
        /// equal and accepted. No errors are always accepted.
        /// </summary>
        private SslStream GetClientSslStream(Stream baseStream, bool certificateValidation, SslPolicyErrors allowedSslPolicyErrors)
        {
            if (!certificateValidation)
            {
                return new SslStream(baseStream, false, TrustAllCertificatesCallback);
            }

            return new SslStream(baseStream, false, (sender, cert, chain, errors) => (errors | allowedSslPolicyErrors) == allowedSslPolicyErrors);
        }

        /// <summary>
        /// For `FullSsl`, client certificates go through the custom check below. Otherwise
        /// `SslStream` uses its default validation.
        /// </summary>
        private SslStream GetServerSslStream(Stream baseStream, bool certificateValidation, SslConnection sslConnection)
        {
            if (!certificateValidation)
            {
                return new SslStream(baseStream, false, TrustAllCertificatesCallback);
            }

            if (sslConnection == SslConnection.FullSsl)
            {
                return new SslStream(baseStream, false, TrustSenseCertificateFromClientCallback);
            } 
            
            return new SslStream(baseStream);
        }

        private static bool TrustAllCertificatesCallback(
            object sender,
            X509Certificate cert,
            X509Chain chain,
            SslPolicyErrors errors)
        {
            return true;
        }

        /// <summary>
        /// The `errors` value from the platform is ignored here. A client certificate is accepted
        /// only if it is present, carries the Client or Service extension value, and chains to the
        /// root held in `_certSetup`. Any exception, including a failed cast to `X509Certificate2`,
        /// rejects it.
        /// </summary>
        private bool TrustSenseCertificateFromClientCallback(
            object sender,
            X509Certificate cert,
            X509Chain chain,
            SslPolicyErrors errors)
        {
            try
            {
                if (cert == null)
                {
                    _auditLog.Warn("No client certificate supplied");
                    return false;
                }
                DotNetCert dotNetCert = new DotNetCert((X509Certificate2)cert);
                if (dotNetCert.GetGarvovexExtensionValue() != CertType.Client && dotNetCert.GetGarvovexExtensionValue() != CertType.Service)
                {
                    _auditLog.Warn("Client certificate is not a Garvovex Sense client or service certificate)");
                    return false;
                }
                X509Certificate2 rootCert = _certSetup.RootContainer.Certificate.MicrosoftCertificate;
                // The root is added to the extra store and unknown authorities are allowed, so the
                // chain can build without the root in the machine trust store. The last element's
                // thumbprint must still equal the root's, and revocation is not checked.
                X509Chain clientChain = new X509Chain();
                clientChain.ChainPolicy.ExtraStore.Add(rootCert);
                clientChain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                clientChain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;
                if (clientChain.Build((X509Certificate2)cert)
                    && clientChain.ChainElements[clientChain.ChainElements.Count - 1].Certificate.Thumbprint == rootCert.Thumbprint)
                {
                    return true;
                }
                _auditLog.Warn("Client certificate is not issued by the Garvovex Sense root certificate");
                return false;
            }
            catch
            {
                _auditLog.Warn("Unkown error while validating client certificate");
                return false;
            }
        }

        /// <summary>
        /// Builds messages like "Failed to authenticate stream as Client" for an
        /// `AuthenticationException`, or "Error during stream authentication as Server" for any
        /// other error. The system log gets the exception, while the audit log gets only the
        /// message, and an inner exception is logged separately.
        /// </summary>
        private void LogAuth(Exception e, Direction direction)
        {
            string message = ((e is AuthenticationException) ? "Failed to authenticate stream as " : "Error during stream authentication as ") + direction;
            _systemLog.Warn(message, e);
            _auditLog.Warn(message);
            if (e.InnerException != null)
            {
                _systemLog.Warn("Above happened because:", e.InnerException);
            }
        }

        /// <summary>
        /// Selects which `SslStream` factory is used and names the side in log messages.
        /// </summary>
        private enum Direction
        {
            Client,
            Server
        }
    }
}
