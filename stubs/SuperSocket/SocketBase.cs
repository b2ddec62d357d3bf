// Stand-in for SuperSocket.SocketBase 1.6 (not served): the configuration and session types the printing
// service's WebSocket proxy names.
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace SuperSocket.SocketBase
{
    public delegate void SessionHandler<TAppSession>(TAppSession session);
    public delegate void SessionHandler<TAppSession, TParam>(TAppSession session, TParam value);

    public enum CloseReason { Unknown, ServerShutdown, ClientClosing, ServerClosing, ApplicationError, SocketError }
    public enum SocketMode { Tcp, Udp }

    public interface IConnectionFilter { }
    public interface ISocketServerFactory { }
}

namespace SuperSocket.SocketBase.Command
{
    public interface ICommand<TAppSession, TRequestInfo> { }
}

namespace SuperSocket.SocketBase.Protocol
{
    public interface IReceiveFilterFactory<TRequestInfo> { }
}

namespace SuperSocket.SocketBase.Logging
{
    public interface ILogFactory { }
    public class ConsoleLogFactory : ILogFactory { }
}

namespace SuperSocket.SocketBase.Config
{
    public interface ICommandLoader<TCommand> { }

    public interface ICertificateConfig
    {
        string Thumbprint { get; }
        StoreLocation StoreLocation { get; }
        string StoreName { get; }
    }

    public class CertificateConfig : ICertificateConfig
    {
        public string Thumbprint { get; set; }
        public StoreLocation StoreLocation { get; set; }
        public string StoreName { get; set; }
    }

    public interface IServerConfig
    {
        string Ip { get; }
        int Port { get; }
        string Security { get; }
        ICertificateConfig Certificate { get; }
        int MaxRequestLength { get; }
    }

    public class ServerConfig : IServerConfig
    {
        public string Ip { get; set; }
        public int Port { get; set; }
        public string Security { get; set; }
        public ICertificateConfig Certificate { get; set; }
        public bool LogCommand { get; set; }
        public bool LogAllSocketException { get; set; }
        public bool LogBasicSessionActivity { get; set; }
        public string Name { get; set; }
        public SocketMode Mode { get; set; }
        /// <summary>
        /// MaxRequestLength starts at 0 in this stub, unlike SuperSocket, whose ServerConfig
        /// constructor sets it to 1024.
        /// </summary>
        public int MaxRequestLength { get; set; }
        public int MaxConnectionNumber { get; set; }
    }
}
