/*
 * Tests database reachability with a host, port, user and SecureString password, and builds the
 * matching connection string.
 */
using System.Security;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IDbConnectionTester
    {
        /// <summary>
        /// When databaseName is omitted, the reachability test targets the "QSR" database.
        /// </summary>
        DbConnectionTestResult TestReachability(string host,
                                            string port,
                                            string username,
                                            SecureString password,
                                            string databaseName = "QSR");

        string BuildConnectionString(string host, string port, string username, SecureString password, string databaseName);
    }
}
