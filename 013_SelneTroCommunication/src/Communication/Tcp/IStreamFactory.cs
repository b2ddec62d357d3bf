/*
 * Negotiates a connected TCP client into an AsyncStream, from the client side or the server side,
 * at the chosen SslConnection level. No method returns a value: the stream reaches onComplete and
 * a failure reaches onError as an exception.
 */
namespace SelneTro.Communication.Communication.Tcp
{
    using System;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;

    using Communication.Security;

    public interface IStreamFactory
    {
        void NegotiateAsClient(ITcpClientWrapper tcpClient, Uri remoteUri, SslConnection sslConnection,
            bool certificateValidation, X509Certificate2Collection certificateCollection, Action<AsyncStream> onComplete, Action<Exception> onError);

        /// <summary>
        /// This overload adds an SslPolicyErrors flags value, which states the policy errors that
        /// count as allowed.
        /// </summary>
        void NegotiateAsClient(ITcpClientWrapper tcpClient, Uri remoteUri, SslConnection sslConnection,
            SslPolicyErrors allowedSslPolicyErrors, bool certificateValidation, X509Certificate2Collection certificateCollection, Action<AsyncStream> onComplete, Action<Exception> onError);

        /// <summary>
        /// On the server side, sslCert takes the place of the remote Uri and certificate
        /// collection; progressLogger is optional.
        /// </summary>
        void NegotiateAsServer(ITcpClientWrapper tcpClient, X509Certificate2 sslCert, SslConnection sslConnection,
            Action<AsyncStream> onComplete, Action<Exception> onError, Action<string, string> progressLogger = null);
    }
}
