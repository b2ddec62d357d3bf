/*
 * Keeps one reusable OdbcConnection per (connection string, app id, session id) triple, stored
 * under a summed hash key, and closes idle ones in the background. GetConnection finds or creates
 * the bucket for a triple. It hands back the bucket's connection only to the same owner and only
 * while it is not busy; any other caller gets a new connection that is not cached. Callers wrap
 * long work in MakeBusy and MakeFree, which find the bucket by scanning for the connection object.
 * A one-second timer removes, closes and disposes each bucket that is not busy and was last
 * fetched 600 or more seconds ago, and Dispose stops that timer and clears every bucket.
 */
using System;
using System.Collections.Concurrent;
using System.Data.Odbc;
using System.Linq;
using System.Timers;
using Garvovex.Connectors.Odbc.Logging;

namespace Garvovex.Connectors.Odbc.Services.ConnectionCacheService
{
    public class ConnectionCacheService : IConnectionCacheService, IDisposable
    {
        /// <summary>
        /// Returned by GetBucketKeyByConnection when no bucket holds the connection, which makes
        /// RemoveConnectionBucketFromCache skip the removal.
        /// </summary>
        private const int UnavailableKey = -1;
        /// <summary>
        /// Watchdog tick in milliseconds.
        /// </summary>
        private const int Interval = 1000;
        /// <summary>
        /// Idle limit in seconds. A free bucket fetched at time t is cleared by the first tick at
        /// or after t + 600 s.
        /// </summary>
        private const int ConnectionTimeout = 600;

        private readonly ConcurrentDictionary<int, CacheBucket> cache;
        /// <summary>
        /// Created once in StartWatchdog. Its Elapsed handler runs on a thread-pool thread, so the
        /// sweep can overlap with GetConnection and the other public methods.
        /// </summary>
        private Timer watchdog;

        /// <summary>
        /// The timer starts here, so sweeps begin before the first fetch.
        /// </summary>
        public ConnectionCacheService()
        {
            cache = new ConcurrentDictionary<int, CacheBucket>();
            StartWatchdog();
        }

        public OdbcConnection GetConnection(string connectionString, string appId, string sessionId)
        {
            int cacheKey = GetCacheKey(connectionString, appId, sessionId);

            // ContainsKey is read separately from GetOrAdd, so under concurrent calls the logged
            // value can differ from what GetOrAdd then finds.
            ODBCLogger.Info($"Trying to get connection from cache. Connection exists: {cache.ContainsKey(cacheKey)}");

            var owner = Tuple.Create(connectionString, appId, sessionId);
            // Under a race on a new key, GetOrAdd can run the factory more than once but stores
            // one bucket. The owner triple is recorded so that two triples with the same summed
            // key can be told apart.
            CacheBucket bucket = cache.GetOrAdd(cacheKey, param =>
            {
                CacheBucket created = CreateBucket(connectionString);
                created.Owner = owner;
                return created;
            });
            // Another owner's bucket or a busy connection is not handed out; the caller gets its own.
            if (!owner.Equals(bucket.Owner) || bucket.IsBusy)
            {
                // The cache does not hold this connection, so MakeBusy, MakeFree, RemoveConnection
                // and the watchdog never act on it.
                return new OdbcConnection(connectionString);
            }
            // Only a fetch refreshes LastUsed. A connection marked busy does not expire until it
            // is made free, so a long read keeps its connection.
            UpdateLastUsedDate(bucket);
            return bucket.Connection;
        }

        /// <summary>
        /// Does nothing for connections the cache does not hold, such as those returned by the
        /// fallback in GetConnection.
        /// </summary>
        public void RemoveConnection(OdbcConnection connection)
        {
            CacheBucket bucket = GetBucketByConnection(connection);

            if (bucket != null)
            {
                ODBCLogger.Info("Removing connection from cache.");
                ClearConnection(bucket);
            }
        }

        public void Dispose()
        {
            if (watchdog != null)
            {
            StopWatchdog();
            watchdog.Elapsed -= CheckConnectionTimeout;
            }
            foreach (var item in cache)
            {
                ClearConnection(item.Value);
            }
        }

        public void MakeBusy(OdbcConnection connection)
        {
            CacheBucket bucket = GetBucketByConnection(connection);

            if (bucket != null)
            {
                bucket.IsBusy = true;
            }
        }

        public void MakeFree(OdbcConnection connection)
        {
            CacheBucket bucket = GetBucketByConnection(connection);

            if (bucket != null)
            {
                bucket.IsBusy = false;
            }
        }

        /// <summary>
        /// Linear scan over the live dictionary using Equals. Returns the first matching bucket, or
        /// null.
        /// </summary>
        private CacheBucket GetBucketByConnection(OdbcConnection connection)
        {
            foreach (var item in cache)
            {
                if (item.Value.Connection.Equals(connection))
                {
                    return item.Value;
                }
            }

            return null;
        }

        private int GetBucketKeyByConnection(OdbcConnection connection)
        {
            foreach (var item in cache)
            {
                if (item.Value.Connection.Equals(connection))
                {
                    return item.Key;
                }
            }

            return UnavailableKey;
        }

        private CacheBucket CreateBucket(string connectionString)
        {
            CacheBucket bucket = new CacheBucket
            {
                Connection = new OdbcConnection(connectionString)
            };

            return bucket;
        }

        private void StartWatchdog()
        {
            if (watchdog == null)
            {
                watchdog = new Timer(Interval);
                watchdog.Elapsed += CheckConnectionTimeout;
            }

            watchdog.Start();
        }

        private void StopWatchdog()
        {
            watchdog.Stop();
        }

        private void CheckConnectionTimeout(object sender, ElapsedEventArgs e)
        {
            // Iterates a snapshot, so ClearConnection can remove entries while the loop runs.
            var toBeRemoved = cache.ToList();

            foreach (var item in toBeRemoved)
            {
                // Busy buckets are skipped even when expired. They become eligible on the first
                // tick after MakeFree, if LastUsed is old enough by then.
                if (!item.Value.IsBusy && IsExpired(item.Value.LastUsed))
                {
                    ClearConnection(item.Value);
                }
            }
        }

        private bool IsExpired(DateTime lastUsedDate)
        {
            // Both sides use local time from DateTime.Now.
            TimeSpan span = DateTime.Now - lastUsedDate;
            return span.TotalSeconds >= ConnectionTimeout;
        }

        /// <summary>
        /// The bucket is removed from the dictionary before its connection is closed, so later
        /// lookups no longer find the connection being closed.
        /// </summary>
        private void ClearConnection(CacheBucket bucket)
        {
            if (bucket != null)
            {
                RemoveConnectionBucketFromCache(bucket.Connection);
                bucket.Connection.Close();
                bucket.Connection.Dispose();
            }
        }

        private void RemoveConnectionBucketFromCache(OdbcConnection connection)
        {
            int cacheKey = GetBucketKeyByConnection(connection);

            if (cacheKey != UnavailableKey)
            {
                cache.TryRemove(cacheKey, out _);
            }
        }

        private void UpdateLastUsedDate(CacheBucket bucket)
        {
            bucket.LastUsed = DateTime.Now;
        }

        /// <summary>
        /// Addition wraps on overflow in the default unchecked context. String hash codes can
        /// change between processes, so a key is only meaningful within one run.
        /// </summary>
        private int GetCacheKey(string connectionString, string appId, string sessionId)
        {
            // The sum of three hashes can collide, so different triples may share a key; the bucket
            // owner is checked on fetch. Throws if any argument is null.
            return connectionString.GetHashCode() + appId.GetHashCode() + sessionId.GetHashCode();
        }

        /// <summary>
        /// One cached connection with its owner triple, busy flag and last fetch time. LastUsed is
        /// DateTime.MinValue until the owner's first fetch sets it, which GetConnection does right
        /// after creating the bucket.
        /// </summary>
        private class CacheBucket
        {
            public bool IsBusy { get; set; }
            public DateTime LastUsed { get; set; }
            public OdbcConnection Connection { get; set; }
            public Tuple<string, string, string> Owner { get; set; }
        }
    }
}
