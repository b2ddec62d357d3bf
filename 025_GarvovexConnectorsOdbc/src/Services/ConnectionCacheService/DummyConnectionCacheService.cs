using System.Data.Odbc;

namespace Garvovex.Connectors.Odbc.Services.ConnectionCacheService
{
    public class DummyConnectionCacheService : IConnectionCacheService
    {
        public void Dispose()
        {
            
        }

        /// <summary>
        /// Callers always get null here, whatever the connection string or ids.
        /// </summary>
        public OdbcConnection GetConnection(string connectionString, string appId, string sessionId)
        {
            return null;
        }

        public void RemoveConnection(OdbcConnection connection)
        {
            
        }

        public void MakeBusy(OdbcConnection connection)
        {
        }

        public void MakeFree(OdbcConnection connection)
        {
            
        }
    }
}
