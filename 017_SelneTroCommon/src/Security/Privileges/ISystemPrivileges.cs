/*
 * Checks for administrator rights, and gets or creates a service user group identified by a
 * SecurityIdentifier.
 */
namespace SelneTro.Common.Security.Privileges
{
    using System.Security.Principal;

    public interface ISystemPrivileges
    {
        bool IsAdministrator();

        SecurityIdentifier GetServiceUserGroupSid();

        void CreateServiceUserGroup();
    }
}
