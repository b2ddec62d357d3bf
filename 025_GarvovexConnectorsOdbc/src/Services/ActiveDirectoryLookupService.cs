/*
 * Looks up Active Directory users to build a WindowsIdentity, check a password, or resolve the
 * current domain or a user's principal name. User lookups try the SAM account name first and fall
 * back to the user principal name. Each lookup opens its own domain PrincipalContext, which is
 * disposed before the method returns.
 */
using Garvovex.Connectors.Odbc.Logging;
using System;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using System.Security.Principal;

namespace Garvovex.Connectors.Odbc.Services
{
    internal static class ActiveDirectoryLookupService
    {
        public static WindowsIdentity GetWindowsIdentityByUserName(
           string userName,
           string domain,
           string driver = "")
        {
            using (PrincipalContext principalContext = new PrincipalContext(ContextType.Domain, domain))
            {
                UserPrincipal userPrincipal = UserPrincipal.FindByIdentity(principalContext, IdentityType.SamAccountName, userName) ?? UserPrincipal.FindByIdentity(principalContext, IdentityType.UserPrincipalName, userName);

                ODBCLogger.Debug(string.Format("Getting WindowsIdentity using UserPrincipalName : {0}", driver));
                // The identity is built from the SAM account name only when the driver is exactly
                // "teradata" and the SSOUsernameFormat setting is exactly "samaccount". Otherwise
                // the UPN is used, and an unknown user gives null.
                if (driver.Equals("teradata") && OdbcConnectorUtils.AppSettingEx["SSOUsernameFormat"].Equals("samaccount"))
                {
                    return userPrincipal == null ? null : new WindowsIdentity(userPrincipal.SamAccountName);
                }
                return userPrincipal == null ? null : new WindowsIdentity(userPrincipal.UserPrincipalName);
            }
        }

        public static bool ValidateUserCredentials(string userName, string password)
        {
            var domain = userName.Split('\\')[0];
            var usernameToConnect = userName.Split('\\')[1];

            using (PrincipalContext principalContext = new PrincipalContext(ContextType.Domain, domain))
            {
                return principalContext.ValidateCredentials(usernameToConnect, password);
            }
        }
        public static string GetCurrentDomainFullName()
        {
            Domain domain = Domain.GetCurrentDomain();
            if (domain != null) return domain.Name;
            return string.Empty;
        }

        public static string GetFullUsername(string userName, string domain)
        {
            UserPrincipal userPrincipal = null;
            using (PrincipalContext principalContext = new PrincipalContext(ContextType.Domain, domain))
            {
                userPrincipal = UserPrincipal.FindByIdentity(principalContext, IdentityType.SamAccountName, userName) ?? UserPrincipal.FindByIdentity(principalContext, IdentityType.UserPrincipalName, userName);

            }
            // Returns the user principal name, or an empty string when neither lookup finds the
            // user.
            if (userPrincipal != null) return (userPrincipal.UserPrincipalName);
            return string.Empty;
        }
    }
}
