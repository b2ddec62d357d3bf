/*
 * Validates four shared folders under a user's credentials and returns a result string.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IFolderValidator
    {
        string ValidateSharedFolders(string userWithDomain, string userPassword, string sharedRootFolder, string staticContentRoot, string archivedLogsRoot, string appsRoot, ILogger logger);
    }
}
