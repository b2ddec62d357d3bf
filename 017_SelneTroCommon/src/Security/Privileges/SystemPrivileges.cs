/*
 * Works with Windows identity and local groups for the current process. It checks for
 * administrator or LocalSystem rights, looks up the SID of the local service-user group, and
 * creates that group through the WinNT directory provider.
 */
using System;
using System.DirectoryServices;
using System.Security.Principal;

namespace SelneTro.Common.Security.Privileges
{
    public class SystemPrivileges : ISystemPrivileges
    {
        public const string SERVICE_USER_GROUP = "Garvovex Sense Service Users";

        public bool IsAdministrator()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            if (identity == null)
                return false;

            var wp = new WindowsPrincipal(identity);
            // LocalSystem counts as an administrator even when the role check is false.
            return wp.IsInRole(WindowsBuiltInRole.Administrator) || identity.IsSystem;
        }

        public SecurityIdentifier GetServiceUserGroupSid()
        {
            // A null domain resolves the group name by a plain account lookup, without naming a
            // domain.
            var groupNTAccount = new NTAccount(null, SERVICE_USER_GROUP);
            try
            {
                return groupNTAccount.Translate(typeof(SecurityIdentifier)) as SecurityIdentifier;
            }
            catch (IdentityNotMappedException) { }
            catch (SystemException) { }
            // A missing group raises IdentityNotMappedException during Translate. That and any
            // other SystemException end here, so null is the only result that signals no SID.
            return null;
        }

        public void CreateServiceUserGroup()
        {
            // Binds to the local computer object by its WinNT path. Errors from Add or
            // CommitChanges, for example when the group already exists, are not caught here.
            using (var machineDirectory = new DirectoryEntry("WinNT://" + Environment.MachineName + ",computer"))
            {
                DirectoryEntry entry = machineDirectory.Children.Add(SERVICE_USER_GROUP, "group");
                entry.CommitChanges();
            }
        }
    }
}
