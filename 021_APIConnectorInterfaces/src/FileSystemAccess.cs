using APIConnectorInterfaces.Exceptions;

namespace APIConnectorInterfaces
{
    /// <summary>
    /// A simple holder to record if a connector is allowed to use file system access and 
    /// which path checker may apply
    /// </summary>
    public class FileSystemAccess
    {
        public readonly bool AllowConnectorsFileSystemAccess;
        public readonly Interfaces.IPathPermissionChecker PathPermissionChecker;

        public FileSystemAccess(bool allow, Interfaces.IPathPermissionChecker pathPermissionChecker)
        {
            AllowConnectorsFileSystemAccess = allow;
            PathPermissionChecker = pathPermissionChecker;
        }

        /// <summary>
        /// Presets pairing the access flag with a matching checker.
        /// </summary>
        public static readonly FileSystemAccess NONE = new FileSystemAccess(false, SimpleChecker.ALLOW_NONE);
        public static readonly FileSystemAccess ALL = new FileSystemAccess(true, SimpleChecker.ALLOW_ALL);
    }
}
