// Stand-in for the engine: the WebSocket server side (RFC 6455 over plain sockets) that carries
// the JSON-RPC messages to Engine and its answers back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace EngineStandIn
{
    public class EngineServer : IDisposable
    {
        private readonly Engine _engine;
        private readonly TextWriter _log;
        private readonly TcpListener _listener;
        private readonly List<TcpClient> _clients = new List<TcpClient>();
        private volatile bool _stopped;

        /// <summary>
        /// Port 0 picks a free port; Port tells which once started.
        /// </summary>
        public EngineServer(Engine engine, int port, TextWriter log = null)
        {
            _engine = engine;
            _log = log ?? TextWriter.Null;
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public void Start()
        {
            _listener.Start();
            new Thread(AcceptLoop) { IsBackground = true, Name = "EngineStandIn accept" }.Start();
        }

        private void AcceptLoop()
        {
            while (!_stopped)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                lock (_clients) _clients.Add(client);
                new Thread(() => Serve(client)) { IsBackground = true, Name = "EngineStandIn session" }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    var stream = client.GetStream();
                    var path = Handshake(stream);
                    if (path == null) return;
                    var session = _engine.OpenSession(path);
                    Log($"session opened: {path}");
                    var message = new MemoryStream();
                    while (!_stopped)
                    {
                        bool fin;
                        int opcode;
                        var payload = ReadFrame(stream, out fin, out opcode);
                        if (payload == null) break;
                        switch (opcode)
                        {
                            case 0x8: // close
                                WriteFrame(stream, 0x8, payload);
                                return;
                            case 0x9: // ping
                                WriteFrame(stream, 0xA, payload);
                                continue;
                            case 0xA: // pong
                                continue;
                        }
                        message.Write(payload, 0, payload.Length);
                        if (!fin) continue;
                        var text = Encoding.UTF8.GetString(message.ToArray());
                        message.SetLength(0);
                        Log($"<- {text}");
                        var answer = session.Handle(text);
                        Log($"-> {answer}");
                        WriteFrame(stream, 0x1, Encoding.UTF8.GetBytes(answer));
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (Exception e)
            {
                // A malformed handshake or message ends that connection only, not the stand-in.
                Log($"connection dropped: {e.Message}");
            }
            finally
            {
                lock (_clients) _clients.Remove(client);
            }
        }

        private void Log(string line)
        {
            lock (_log)
            {
                _log.WriteLine("[engine] " + line);
                _log.Flush();
            }
        }

        /// <summary>
        /// Reads the HTTP upgrade request and answers it; returns the requested path.
        /// </summary>
        private static string Handshake(NetworkStream stream)
        {
            var header = new StringBuilder();
            while (!header.ToString().EndsWith("\r\n\r\n"))
            {
                var b = stream.ReadByte();
                if (b < 0) return null;
                header.Append((char)b);
            }
            var lines = header.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            var path = lines[0].Split(' ')[1];
            string key = null;
            foreach (var line in lines)
            {
                var colon = line.IndexOf(':');
                if (colon > 0 && line.Substring(0, colon).Trim().Equals("Sec-WebSocket-Key", StringComparison.OrdinalIgnoreCase))
                {
                    key = line.Substring(colon + 1).Trim();
                }
            }
            // Only Sec-WebSocket-Key is checked. The Upgrade, Connection and Sec-WebSocket-Version
            // headers that RFC 6455 requires of a client are not looked at.
            if (key == null)
            {
                var refusal = Encoding.ASCII.GetBytes("HTTP/1.1 400 Bad Request\r\nContent-Length: 0\r\n\r\n");
                stream.Write(refusal, 0, refusal.Length);
                return null;
            }
            string accept;
            using (var sha1 = SHA1.Create())
            {
                accept = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            }
            var response = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
            stream.Write(response, 0, response.Length);
            return path;
        }

        private static byte[] ReadExactly(Stream stream, long count)
        {
            var buffer = new byte[count];
            var read = 0;
            while (read < count)
            {
                var n = stream.Read(buffer, read, (int)(count - read));
                if (n <= 0) return null;
                read += n;
            }
            return buffer;
        }

        private static byte[] ReadFrame(Stream stream, out bool fin, out int opcode)
        {
            fin = true;
            opcode = 0;
            var head = ReadExactly(stream, 2);
            if (head == null) return null;
            fin = (head[0] & 0x80) != 0;
            opcode = head[0] & 0x0F;
            // Unmasked client frames are accepted here, whereas RFC 6455 has a server fail the
            // connection when a client frame is not masked.
            var masked = (head[1] & 0x80) != 0;
            long length = head[1] & 0x7F;
            if (length == 126)
            {
                var ext = ReadExactly(stream, 2);
                if (ext == null) return null;
                length = (ext[0] << 8) | ext[1];
            }
            else if (length == 127)
            {
                var ext = ReadExactly(stream, 8);
                if (ext == null) return null;
                length = 0;
                for (var i = 0; i < 8; i++) length = (length << 8) | ext[i];
            }
            var mask = masked ? ReadExactly(stream, 4) : null;
            if (masked && mask == null) return null;
            var payload = ReadExactly(stream, length);
            if (payload == null) return null;
            if (masked)
            {
                for (var i = 0; i < payload.Length; i++) payload[i] ^= mask[i % 4];
            }
            return payload;
        }

        private static void WriteFrame(Stream stream, int opcode, byte[] payload)
        {
            var frame = new MemoryStream();
            frame.WriteByte((byte)(0x80 | opcode));
            if (payload.Length < 126)
            {
                frame.WriteByte((byte)payload.Length);
            }
            else if (payload.Length <= ushort.MaxValue)
            {
                frame.WriteByte(126);
                frame.WriteByte((byte)(payload.Length >> 8));
                frame.WriteByte((byte)payload.Length);
            }
            else
            {
                frame.WriteByte(127);
                for (var i = 7; i >= 0; i--) frame.WriteByte((byte)((long)payload.Length >> (8 * i)));
            }
            frame.Write(payload, 0, payload.Length);
            lock (stream)
            {
                frame.WriteTo(stream);
                stream.Flush();
            }
        }

        public void Dispose()
        {
            _stopped = true;
            _listener.Stop();
            lock (_clients)
            {
                foreach (var client in _clients) client.Close();
                _clients.Clear();
            }
        }
    }
}
