/*
 * Produces connected ITcpClientWrapper instances, either by accepting on a TcpListener or by
 * connecting to a target Uri, and delivers them through callbacks.
 */
namespace SelneTro.Communication.Communication.Tcp
{
    using System;
    using System.Net.Sockets;

    /// <summary>
    /// Because TC is declared out, a factory of a derived wrapper type can be used as
    /// ITcpClientWrapperFactory&lt;ITcpClientWrapper&gt;.
    /// </summary>
    public interface ITcpClientWrapperFactory<out TC>
        where TC : ITcpClientWrapper
    {
        void AcceptTcpClient(TcpListener listener, Action onAccept, Action<TC> onComplete, Action<Exception> onAcceptError, Action<Exception> onError, Action<string, string> progressLogger = null);

        void NewAndConnectedTcpClient(Uri targetUri, Action<TC> onComplete, Action<Exception> onError, bool dualMode);
    }
}
