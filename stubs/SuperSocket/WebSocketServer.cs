// Stand-in for SuperSocket.WebSocket 1.6 (not served): a WebSocket server over plain sockets. It accepts
// connections on the configured address (TLS when the configuration names a certificate), answers the RFC 6455
// handshake for any path, and raises the session events for text and binary messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using SuperSocket.SocketBase;
using SuperSocket.SocketBase.Command;
using SuperSocket.SocketBase.Config;
using SuperSocket.SocketBase.Logging;
using SuperSocket.SocketBase.Protocol;
using SuperSocket.WebSocket.Protocol;

namespace SuperSocket.WebSocket.Protocol
{
    public interface IWebSocketFragment { }
}

namespace SuperSocket.WebSocket
{
    public class WebSocketSession
    {
        private readonly Stream _stream;
        private readonly object _writeLock = new object();
        internal readonly TcpClient Client;

        internal WebSocketSession(TcpClient client, Stream stream, string path, string origin)
        {
            Client = client;
            _stream = stream;
            Path = path;
            Origin = origin;
        }

        public string Path { get; }
        public string Origin { get; }

        public void Send(string message) => WriteFrame(1, Encoding.UTF8.GetBytes(message));

        public void Close(CloseReason reason)
        {
            try { WriteFrame(8, new byte[] { 0x03, 0xE8 }); } catch (IOException) { } catch (ObjectDisposedException) { }
            Client.Close();
        }

        internal void WriteFrame(int opcode, byte[] payload)
        {
            var header = new List<byte> { (byte)(0x80 | opcode) };
            if (payload.Length < 126)
                header.Add((byte)payload.Length);
            else if (payload.Length <= ushort.MaxValue)
                header.AddRange(new[] { (byte)126, (byte)(payload.Length >> 8), (byte)payload.Length });
            else
            {
                header.Add(127);
                header.AddRange(BitConverter.GetBytes((long)payload.Length).Reverse());
            }
            lock (_writeLock)
            {
                _stream.Write(header.ToArray(), 0, header.Count);
                _stream.Write(payload, 0, payload.Length);
                _stream.Flush();
            }
        }

        /// <summary>Reads one client frame (masked); null at the end of the stream.</summary>
        internal Tuple<int, byte[]> ReadFrame(int maxLength)
        {
            var head = ReadExactly(2);
            if (head == null)
                return null;
            long length = head[1] & 0x7F;
            if (length == 126)
            {
                var extended = ReadExactly(2);
                length = (extended[0] << 8) | extended[1];
            }
            else if (length == 127)
                length = BitConverter.ToInt64(ReadExactly(8).Reverse().ToArray(), 0);
            if (length > maxLength)
                throw new InvalidDataException("The message is longer than the configured maximum.");
            var mask = (head[1] & 0x80) != 0 ? ReadExactly(4) : null;
            var payload = ReadExactly((int)length) ?? new byte[0];
            for (var i = 0; mask != null && i < payload.Length; i++)
                payload[i] ^= mask[i % 4];
            return Tuple.Create(head[0] & 0x0F, payload);
        }

        private byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            for (var read = 0; read < count;)
            {
                var n = _stream.Read(buffer, read, count - read);
                if (n == 0)
                    return null;
                read += n;
            }
            return buffer;
        }
    }

    public class WebSocketServer : IDisposable
    {
        private TcpListener _listener;
        private IServerConfig _config;
        private X509Certificate2 _certificate;

        public event SessionHandler<WebSocketSession> NewSessionConnected;
        public event SessionHandler<WebSocketSession, string> NewMessageReceived;
        public event SessionHandler<WebSocketSession, byte[]> NewDataReceived;
        public event SessionHandler<WebSocketSession, CloseReason> SessionClosed;

        public bool Setup(IServerConfig config, ISocketServerFactory socketServerFactory, IReceiveFilterFactory<IWebSocketFragment> receiveFilterFactory,
            ILogFactory logFactory, IEnumerable<IConnectionFilter> connectionFilters, IEnumerable<ICommandLoader<ICommand<WebSocketSession, IWebSocketFragment>>> commandLoaders)
        {
            // Only the configuration is used here; the factories, filters and command loaders are
            // ignored, whereas SuperSocket builds its pipeline from them.
            _config = config;
            if (config.Certificate == null || string.IsNullOrEmpty(config.Security) || config.Security == "None")
                return true;
            var store = new X509Store(config.Certificate.StoreName, config.Certificate.StoreLocation);
            store.Open(OpenFlags.ReadOnly);
            _certificate = store.Certificates.Find(X509FindType.FindByThumbprint, config.Certificate.Thumbprint, false).OfType<X509Certificate2>().FirstOrDefault();
            store.Close();
            return _certificate != null;
        }

        public bool Start()
        {
            _listener = new TcpListener(IPAddress.Parse(_config.Ip), _config.Port);
            _listener.Start();
            Task.Run(Accept);
            return true;
        }

        public void Stop() => _listener?.Stop();

        public void Dispose() => Stop();

        private async Task Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = await _listener.AcceptTcpClientAsync(); }
                catch (ObjectDisposedException) { return; }
                catch (SocketException) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            WebSocketSession session = null;
            var reason = CloseReason.ClientClosing;
            try
            {
                Stream stream = client.GetStream();
                if (_certificate != null)
                {
                    var ssl = new SslStream(stream, false);
                    // Any Security value but None gives TLS 1.2 here, where SuperSocket picks the
                    // protocol that Security names.
                    ssl.AuthenticateAsServer(_certificate, false, SslProtocols.Tls12, false);
                    stream = ssl;
                }
                session = Handshake(client, stream);
                if (session == null)
                    return;
                NewSessionConnected?.Invoke(session);
                for (var frame = session.ReadFrame(_config.MaxRequestLength); frame != null && frame.Item1 != 8; frame = session.ReadFrame(_config.MaxRequestLength))
                {
                    // Continuation frames (opcode 0) are dropped here, so fragmented messages are
                    // lost; SuperSocket joins fragments into one message.
                    if (frame.Item1 == 1)
                        NewMessageReceived?.Invoke(session, Encoding.UTF8.GetString(frame.Item2));
                    else if (frame.Item1 == 2)
                        NewDataReceived?.Invoke(session, frame.Item2);
                    else if (frame.Item1 == 9)
                        session.WriteFrame(10, frame.Item2);
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is InvalidDataException || e is AuthenticationException || e is ObjectDisposedException)
            {
                reason = CloseReason.SocketError;
            }
            finally
            {
                client.Close();
                if (session != null)
                    SessionClosed?.Invoke(session, reason);
            }
        }

        private static WebSocketSession Handshake(TcpClient client, Stream stream)
        {
            var request = new StringBuilder();
            while (!request.ToString().EndsWith("\r\n\r\n"))
            {
                var b = stream.ReadByte();
                if (b < 0)
                    return null;
                request.Append((char)b);
            }
            var lines = request.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            var headers = lines.Skip(1).Where(l => l.Contains(':')).ToDictionary(l => l.Substring(0, l.IndexOf(':')).Trim(), l => l.Substring(l.IndexOf(':') + 1).Trim(), StringComparer.OrdinalIgnoreCase);
            if (!headers.TryGetValue("Sec-WebSocket-Key", out var key))
                return null;
            string origin;
            headers.TryGetValue("Origin", out origin);
            var accept = Convert.ToBase64String(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            var response = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
            stream.Write(response, 0, response.Length);
            return new WebSocketSession(client, stream, lines[0].Split(' ')[1], origin ?? (headers.TryGetValue("Host", out var host) ? "http://" + host : null));
        }
    }
}
