using System;
using System.Data.Odbc;

namespace Garvovex.Connectors.Odbc.Services.ConnectionCacheService
{
    /// <summary>
    /// Caches open ODBC connections per connection string. Disposing it is expected to close the
    /// cached connections.
    /// </summary>
    public interface IConnectionCacheService : IDisposable
    {
        /// <summary>
        /// Gets a <see cref="OdbcConnection"/> for a given <paramref name="connectionString"/>.
        /// If a <paramref name="connectionString"/> does not yet exist in the cache, a new connection is created 
        /// and added to the cache.
        /// </summary>
        /// <remarks>
        /// The method will per default return the first opened connection that it finds, also the opened connections that are currently in use.
        /// By mark a connection (by calling <see cref="MakeBusy(OdbcConnection)"/>) it will never be returned by this method.
        /// This is needed when talking to certain providers/drivers where it is not possible to open more than one recordset on a connection.
        /// </remarks>
        /// <param name="appId">identification of executing application</param>
        /// <param name="sessionId">identification of executing session</param>
        /// <returns>The <see cref="OdbcConnection"/> object for <paramref name="connectionString"/> given.</returns>
        OdbcConnection GetConnection(string connectionString, string appId, string sessionId);
        /// <summary>
        /// Removes the <paramref name="connection"/> from the cache.
        /// </summary>
        void RemoveConnection(OdbcConnection connection);
        /// <summary>
        /// Marks a busy connection in order to avoid it is reused.
        /// (E.g. when it not possible to open multiple recordsets on a connection)
        /// </summary>
        void MakeBusy(OdbcConnection connection);
        /// <summary>
        /// Makes a busy connection free. 
        /// </summary>
        void MakeFree(OdbcConnection connection);

    }
}
