/*
 * Reads repository app config: a decrypted connection string, a connection string entity, and the
 * persistence mode for a version.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IRepositoryAppConfigHelper
    {
        string DecryptConnectionString();
        PersistenceModeEnum GetPersistenceMode(string version);
        ConnectionStringEntity GetConnectionString();
    }
}
