using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace SelneTro.Net.Dns
{
    /// <summary>
    /// Queries DNS servers over UDP. The servers are asked in order; each gets a few attempts,
    /// and the first matching response wins. When no server answers, the message is null.
    /// </summary>
    public class DnsClient : IDnsClient
    {
        private static readonly TimeSpan QueryTimeout = TimeSpan.FromSeconds(2);
        private const int AttemptsPerServer = 2;
        /// <summary>
        /// Static, so ids keep counting across all instances. It is seeded from the tick count
        /// rather than from zero.
        /// </summary>
        private static int _lastId = Environment.TickCount;

        private readonly IList<IPEndPoint> _servers;

        /// <param name="dnsServers">The servers to ask, in order.</param>
        /// <param name="port">The servers' port, 53 unless a caller sets another.</param>
        public DnsClient(IEnumerable<IPAddress> dnsServers, int port = 53)
        {
            _servers = dnsServers.Select(address => new IPEndPoint(address, port)).ToList();
        }

        public IAsyncResult BeginResolve(string name, RecordType recordType, AsyncCallback callback, object state)
        {
            var completion = new TaskCompletionSource<IDnsMessage>(state);
            ResolveAsync(name, recordType).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    // The inner exceptions are passed on unwrapped, so EndResolve rethrows the
                    // original exception rather than an AggregateException.
                    completion.TrySetException(task.Exception.InnerExceptions);
                }
                else
                {
                    completion.TrySetResult(task.Result);
                }
                // The callback runs only after the task has completed, so calling EndResolve
                // inside it does not block.
                callback?.Invoke(completion.Task);
            }, TaskContinuationOptions.ExecuteSynchronously);
            return completion.Task;
        }

        public IDnsMessage EndResolve(IAsyncResult asyncResult)
        {
            // Blocks until the lookup ends if called early. Throws InvalidCastException for a
            // result that BeginResolve did not return.
            return ((Task<IDnsMessage>)asyncResult).GetAwaiter().GetResult();
        }

        public string GetComputerName()
        {
            return Environment.MachineName;
        }

        private async Task<IDnsMessage> ResolveAsync(string name, RecordType recordType)
        {
            foreach (var server in _servers)
            {
                // Each server gets 2 attempts of up to 2 s each, so with 3 silent servers a lookup
                // takes about 12 s. With no servers the result is null at once.
                for (var attempt = 0; attempt < AttemptsPerServer; attempt++)
                {
                    // The ushort cast keeps the low 16 bits, even after the int wraps: 65536 gives
                    // 0 and 70000 gives 4464.
                    var id = (ushort)Interlocked.Increment(ref _lastId);
                    // Only SocketException is absorbed. Any other exception ends the whole lookup.
                    try
                    {
                        var message = await QueryAsync(server, DnsMessage.CreateQuery(id, name, recordType), id).ConfigureAwait(false);
                        if (message != null)
                        {
                            return message;
                        }
                    }
                    catch (SocketException)
                    {
                        // Unreachable server: the next attempt or server is tried.
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Null when no response with the query's id arrives in time.
        /// </summary>
        private static async Task<DnsMessage> QueryAsync(IPEndPoint server, byte[] query, ushort id)
        {
            // A fresh socket per query keeps late replies to earlier queries out of this one.
            using (var udp = new UdpClient(server.AddressFamily))
            {
                await udp.SendAsync(query, query.Length, server).ConfigureAwait(false);
                // One deadline covers the whole exchange, so ignored packets use up the same 2
                // seconds.
                var deadline = DateTime.UtcNow + QueryTimeout;
                while (true)
                {
                    var remaining = deadline - DateTime.UtcNow;
                    if (remaining <= TimeSpan.Zero)
                    {
                        return null;
                    }

                    var receive = udp.ReceiveAsync();
                    if (await Task.WhenAny(receive, Task.Delay(remaining)).ConfigureAwait(false) != receive)
                    {
                        // Disposing the client ends the pending receive; observe its fault.
                        receive.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
                        return null;
                    }

                    var result = await receive.ConfigureAwait(false);
                    // Replies from another endpoint, or shorter than the 12-byte DNS header, are
                    // skipped and the wait goes on.
                    if (!result.RemoteEndPoint.Equals(server) || result.Buffer.Length < 12)
                    {
                        continue;
                    }

                    var message = DnsMessage.Parse(result.Buffer);
                    // A reply with another id, such as a late answer, is ignored and the loop
                    // keeps waiting.
                    if (message.Id == id)
                    {
                        return message;
                    }
                }
            }
        }
    }
}
