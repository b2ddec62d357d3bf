using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace SelneTro.JsonRpc.Tests
{
    /// <summary>
    /// A JSON-RPC peer over WebSocket (RFC 6455) on 127.0.0.1 for the tests. It records each
    /// upgrade request and each call, and answers calls through <see cref="Handler"/>.
    /// </summary>
    internal sealed class JsonRpcPeer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS choose a free port, which is read back through Port.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly ConcurrentBag<TcpClient> _clients = new ConcurrentBag<TcpClient>();
        /// <summary>
        /// This is the last upgraded stream. Push and SendClose write to it, so they act on the
        /// most recent connection only.
        /// </summary>
        private NetworkStream _current;

        public JsonRpcPeer()
        {
            _listener.Start();
            // The accept loop runs in the background until Stop makes the accept call throw.
            Task.Run(AcceptAsync);
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;
        public Uri Uri => new Uri("ws://127.0.0.1:" + Port);

        /// <summary>The upgrade requests as received, or "TLS" for a connection that starts a TLS handshake.</summary>
        public ConcurrentQueue<string> Upgrades { get; } = new ConcurrentQueue<string>();
        public ConcurrentQueue<JObject> Calls { get; } = new ConcurrentQueue<JObject>();

        /// <summary>Connections to drop right after accepting them.</summary>
        public int RejectFirst { get; set; }
        public bool NeverUpgrade { get; set; }

        /// <summary>Like the proxy: the next upgrade is told to log in at /login, which redirects back.</summary>
        public bool RequireLogin { get; set; }

        /// <summary>The answer to a call; null sends nothing.</summary>
        public Func<JObject, object> Handler { get; set; } = call => new { jsonrpc = "2.0", id = call["id"], result = new { qReturn = (string)call["method"] + "!" } };

        public void Push(object message) => Send(_current, JObject.FromObject(message).ToString());

        public void SendClose()
        {
            // 0x88 is FIN plus close opcode 8 with a zero length: a close frame without a status
            // code.
            _current.Write(new byte[] { 0x88, 0 }, 0, 2);
        }

        private async Task AcceptAsync()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                // Rejected clients are recorded too, so Dispose closes every socket.
                _clients.Add(client);
                if (RejectFirst > 0)
                {
                    RejectFirst--;
                    client.Close();
                    continue;
                }
                var _ = Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                var stream = client.GetStream();
                var header = new StringBuilder();
                // Bytes are read one at a time up to the blank line that ends the HTTP headers. No
                // request body is expected.
                while (!header.ToString().EndsWith("\r\n\r\n"))
                {
                    var b = stream.ReadByte();
                    // 0x16 as the first byte is a TLS handshake record. End of stream before the
                    // headers finish is also recorded as "TLS".
                    if (b < 0 || (header.Length == 0 && b == 0x16))
                    {
                        Upgrades.Enqueue("TLS");
                        client.Close();
                        return;
                    }
                    header.Append((char)b);
                }
                Upgrades.Enqueue(header.ToString());
                // The socket stays open without a response, so the client waits for its timeout.
                if (NeverUpgrade)
                {
                    return;
                }
                if (header.ToString().StartsWith("GET /login"))
                {
                    var redirect = Encoding.ASCII.GetBytes("HTTP/1.1 302 Found\r\nLocation: " + Uri + "vp/app/\r\nContent-Length: 0\r\n\r\n");
                    stream.Write(redirect, 0, redirect.Length);
                    client.Close();
                    return;
                }

                // Substring(18) skips "Sec-WebSocket-Key:". If the header is missing, First
                // throws, and the catch below closes the client.
                var key = header.ToString().Split(new[] { "\r\n" }, StringSplitOptions.None)
                    .First(line => line.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase)).Substring(18).Trim();
                // RFC 6455 handshake: base64 of the SHA-1 of the key followed by the fixed GUID.
                var accept = Convert.ToBase64String(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
                var response = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
                stream.Write(response, 0, response.Length);
                _current = stream;
                // This is one-shot: only the first upgrade after RequireLogin is set gets the
                // login notice.
                if (RequireLogin)
                {
                    RequireLogin = false;
                    Push(new { jsonrpc = "2.0", method = "OnAuthenticationInformation", @params = new { loginUri = "http://127.0.0.1:" + Port + "/login" } });
                }

                while (true)
                {
                    // At end of stream ReadByte returns -1. That gives opcode 15 and length 127,
                    // so the 8-byte read below throws and the connection closes. FIN and RSV bits
                    // are ignored.
                    var opcode = stream.ReadByte() & 0x0F;
                    // The mask bit is dropped. A length of 126 means a 16-bit length follows, and
                    // 127 means a 64-bit one, both big-endian.
                    long length = stream.ReadByte() & 0x7F;
                    if (length >= 126)
                    {
                        length = ReadExactly(stream, length == 126 ? 2 : 8).Aggregate(0L, (value, b) => value << 8 | b);
                    }
                    // Client frames are always masked under RFC 6455, so the key is read
                    // unconditionally.
                    var mask = ReadExactly(stream, 4);
                    var payload = ReadExactly(stream, (int)length).Select((b, i) => (byte)(b ^ mask[i % 4])).ToArray();
                    if (opcode == 8)
                    {
                        // The close is answered with a close frame before dropping the socket.
                        stream.Write(new byte[] { 0x88, 0 }, 0, 2);
                        client.Close();
                        return;
                    }
                    // Ping, binary and continuation frames are skipped.
                    if (opcode != 1)
                    {
                        continue;
                    }
                    var call = JObject.Parse(Encoding.UTF8.GetString(payload));
                    Calls.Enqueue(call);
                    var answer = Handler(call);
                    if (answer != null)
                    {
                        Send(stream, JObject.FromObject(answer).ToString());
                    }
                }
            }
            catch (Exception)
            {
                client.Close();
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (var read = 0; read < count;)
            {
                var n = stream.Read(buffer, read, count - read);
                if (n == 0)
                {
                    throw new EndOfStreamException();
                }
                read += n;
            }
            return buffer;
        }

        private static void Send(Stream stream, string message)
        {
            var payload = Encoding.UTF8.GetBytes(message);
            var frame = new MemoryStream();
            // 0x81 is FIN plus text. Server frames are sent unmasked.
            frame.WriteByte(0x81);
            if (payload.Length < 126)
            {
                frame.WriteByte((byte)payload.Length);
            }
            else
            {
                // Longer payloads use the 126 marker and a 16-bit length: 300 bytes become 126,
                // 0x01, 0x2C.
                frame.WriteByte(126);
                frame.WriteByte((byte)(payload.Length >> 8));
                frame.WriteByte((byte)payload.Length);
            }
            frame.Write(payload, 0, payload.Length);
            // Push from the test thread and answers from Serve share the stream, so the lock keeps
            // their frames from interleaving.
            lock (stream)
            {
                stream.Write(frame.ToArray(), 0, (int)frame.Length);
            }
        }

        public void Dispose()
        {
            // Stopping the listener ends AcceptAsync.
            _listener.Stop();
            foreach (var client in _clients)
            {
                client.Close();
            }
        }
    }
}
