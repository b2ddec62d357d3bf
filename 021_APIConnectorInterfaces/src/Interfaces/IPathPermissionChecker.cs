/*
 * Checks path access either as a boolean or through a throwing variant.
 */
namespace APIConnectorInterfaces.Interfaces
{
    public interface IPathPermissionChecker
    {
        bool AllowedAccess(string path);

        void ThrowExceptionIfAccessNotAllowed(string path);
    }
}
