/*
 * Database password as a SecureString plus a dump file path.
 */
using System.Security;

namespace Garvovex.Burn.Common.Config
{
    public class RunSetupPostgreSqlConfiguration
    {
        public SecureString Password { get; set; }

        public string DatabaseDumpFile { get; set; }
    }
}
