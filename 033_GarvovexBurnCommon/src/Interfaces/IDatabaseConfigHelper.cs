/*
 * Checks database configuration for a listen target, an accepted connection source, and an allowed
 * encryption method.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IDatabaseConfigHelper
    {
        bool DatabaseListensOn(string postgresPath, string target);
        bool DatabaseAcceptsConnectionsFrom(string postgresPath, string target);
        bool DatabaseEncryptionMethod(string existingPostgreSqlConfigFile, string allowedEncryptionMethod);
    }
}
