/*
 * Keeps at most ten idle connections per key for reuse. GetConnection takes an idle connection
 * queued under the connection string's text, or builds a new one if none is waiting.
 * ReleaseConnection queues a connection under its offline connection string's text.
 */
namespace Garvovex.Printing.Sense.Mashup
{
#region using

using System.Collections.Concurrent;
using System.Threading;

using Garvovex.Printing.Sense.Connection;

#endregion

internal class ConnectionPool
{
private readonly ConcurrentDictionary<string, ConcurrentQueue<Sense.Connection.Connection>>
        _connections =
            new ConcurrentDictionary<
                    string,
                    ConcurrentQueue
                            <Sense.Connection.Connection>
                >();

public Sense.Connection.Connection GetConnection(OnlineConnectionString connectionString)
{
ConcurrentQueue<Sense.Connection.Connection> connectionQueue;
Sense.Connection.Connection connection;

if (_connections.TryGetValue(connectionString.ToString(), out connectionQueue)
    && connectionQueue.TryDequeue(out connection))
{
return connection;
}

return new Sense.Connection.Connection(connectionString);
}

public void ReleaseConnection(ref Sense.Connection.Connection connection)
{
// Swapping in null clears the caller's variable, so releasing through the same variable twice
// queues the connection only once.
var connectionToRelease = Interlocked.Exchange(ref connection, null);

if (connectionToRelease == null)
{
return;
}

var connectionList = _connections.GetOrAdd(
    connectionToRelease.OfflineConnectionString.ToString(),
    cs => new ConcurrentQueue<Sense.Connection.Connection>());

// When ten connections are already idle, the released connection is not queued and this pool keeps
// no reference to it.
if (connectionList.Count >= 10)
{
return;
}

connectionList.Enqueue(connectionToRelease);
}
}
}
