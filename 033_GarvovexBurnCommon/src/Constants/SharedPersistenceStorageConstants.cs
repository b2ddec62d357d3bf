/*
 * As a C# literal this reads Example: \\server\share, a UNC-style sample path.
 */
namespace Garvovex.Burn.Common.Constants
{
    public class SharedPersistenceStorageConstants
    {
        public const string RootFolderExampleText = "Example: \\\\server\\share";
    }
}
