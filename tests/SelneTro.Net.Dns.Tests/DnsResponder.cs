using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace SelneTro.Net.Dns.Tests
{
    /// <summary>
    /// A small DNS server on 127.0.0.1 for the tests: answers A and PTR queries from its table,
    /// NXDOMAIN otherwise, and records every question it gets.
    /// </summary>
    internal sealed class DnsResponder : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, and Port reads it back.
        /// </summary>
        private readonly UdpClient _udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        /// <summary>
        /// Keys are "name/type" and compared case-insensitively, so "SRV.corp.local" matches
        /// "srv.corp.local".
        /// </summary>
        private readonly ConcurrentDictionary<string, object> _records = new ConcurrentDictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public DnsResponder()
        {
            Task.Run(ServeAsync);
        }

        public int Port => ((IPEndPoint)_udp.Client.LocalEndPoint).Port;
        public ConcurrentQueue<string> Questions { get; } = new ConcurrentQueue<string>();
        public TimeSpan NotFoundDelay { get; set; }
        public TimeSpan FoundDelay { get; set; }

        /// <summary>
        /// DNS type 1 is A and type 12 is PTR.
        /// </summary>
        public void AddA(string name, string address) => _records[name + "/1"] = IPAddress.Parse(address);
        public void AddPtr(string address, string name) => _records[IPAddress.Parse(address).GetReverseLookupAddress() + "/12"] = name;

        private async Task ServeAsync()
        {
            while (true)
            {
                UdpReceiveResult request;
                try
                {
                    request = await _udp.ReceiveAsync();
                }
                catch (ObjectDisposedException)
                {
                    // Dispose closes the socket, which ends this loop.
                    return;
                }
                var answer = Answer(request.Buffer, out var found);
                // Each reply is sent on its own task, so a delayed answer does not hold up the
                // next question. Replies can therefore come back out of order.
                var _ = Task.Run(async () =>
                {
                    await Task.Delay(found ? FoundDelay : NotFoundDelay);
                    await _udp.SendAsync(answer, answer.Length, request.RemoteEndPoint);
                });
            }
        }

        private byte[] Answer(byte[] query, out bool found)
        {
            var labels = new List<string>();
            // The question starts after the 12-byte header. It is a run of length-prefixed labels
            // ended by a zero byte.
            var offset = 12;
            while (query[offset] != 0)
            {
                labels.Add(Encoding.ASCII.GetString(query, offset + 1, query[offset]));
                offset += query[offset] + 1;
            }
            // The two bytes after the zero byte are QTYPE, big-endian.
            var type = query[offset + 1] << 8 | query[offset + 2];
            var name = string.Join(".", labels);
            Questions.Enqueue(name + "/" + type);
            found = _records.TryGetValue(name + "/" + type, out var value);

            var response = new MemoryStream();
            response.Write(query, 0, 2);
            // Flags 0x81 0x80 mean a response with recursion desired and available and no error.
            // 0x83 sets rcode 3 (NXDOMAIN). The counts are 1 question, then 1 or 0 answers, then
            // no authority or additional records.
            response.Write(new byte[] { 0x81, (byte)(found ? 0x80 : 0x83), 0, 1, 0, (byte)(found ? 1 : 0), 0, 0, 0, 0 }, 0, 10);
            // Copies the question back: the name, its zero byte, QTYPE and QCLASS. offset + 5 is
            // just past QCLASS.
            response.Write(query, 12, offset + 5 - 12);
            if (found)
            {
                var data = value is IPAddress address ? address.GetAddressBytes()
                    : ((string)value).Split('.').SelectMany(l => new[] { (byte)l.Length }.Concat(Encoding.ASCII.GetBytes(l))).Concat(new byte[] { 0 }).ToArray();
                // 0xC0 12 points back to the name at offset 12. Then come the type in its low
                // byte, class IN, a TTL of 60 s, and a data length held in one byte.
                response.Write(new byte[] { 0xC0, 12, 0, (byte)type, 0, 1, 0, 0, 0, 60, 0, (byte)data.Length }, 0, 12);
                response.Write(data, 0, data.Length);
            }
            return response.ToArray();
        }

        public void Dispose() => _udp.Close();
    }
}
