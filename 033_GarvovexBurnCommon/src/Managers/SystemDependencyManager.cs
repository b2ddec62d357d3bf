using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading;
using Microsoft.Win32;
using Garvovex.Burn.Common.Helpers;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Managers
{
    /// <summary>
    /// The machine as setup sees it: environment, registry, operating system, users, services and
    /// listening ports.
    /// </summary>
    public class SystemDependencyManager : ISystemDependencyManager
    {
        public string GetEnvironmentVariable(string variable)
        {
            // Null when the variable is not set.
            return Environment.GetEnvironmentVariable(variable);
        }

        public string GetRegistryKey(string keyName, string valueName)
        {
            // Defaults to an empty string, so a missing value reads as empty and never as null.
            return GetRegistryKey(keyName, valueName, string.Empty);
        }

        /// <summary>
        /// keyName is a full key such as HKEY_CURRENT_USER\Software\Garvovex; a missing key or value
        /// gives defaultValue.
        /// </summary>
        public T GetRegistryKey<T>(string keyName, string valueName, T defaultValue)
        {
            // Null for a missing key or value; a keyName without a valid root such as
            // HKEY_LOCAL_MACHINE throws ArgumentException.
            var value = Registry.GetValue(keyName, valueName, null);
            if (value == null)
            {
                return defaultValue;
            }
            // A value of another type is converted, so the DWORD 1 read as string gives "1"; a
            // value that cannot convert throws.
            return value is T typedValue ? typedValue : (T)Convert.ChangeType(value, typeof(T));
        }

        public bool IsAdministrator()
        {
            // Checks the role in the current token, so an administrator account without elevation
            // under UAC gives false.
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        public bool IsWindowsServerOS()
        {
            // A missing value reads as empty, which does not start with "Server", so the answer is
            // then false.
            return GetRegistryKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "InstallationType")
                .StartsWith("Server", StringComparison.OrdinalIgnoreCase);
        }

        public void StartShellExecuteProcess(string fileName, ProcessWindowStyle windowStyle, bool ignoreErrors)
        {
            // With ignoreErrors every failure is swallowed; without it, exceptions reach the
            // caller.
            try
            {
                // UseShellExecute lets fileName be a document or URL that opens in its associated
                // program.
                Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true, WindowStyle = windowStyle });
            }
            catch (Exception) when (ignoreErrors)
            {
            }
        }

        public void LaunchWebBrowser(string url)
        {
            StartShellExecuteProcess(url, ProcessWindowStyle.Normal, true);
        }

        public string GetMachineName()
        {
            return Environment.MachineName;
        }

        public Mutex GetMutex(string appGuid)
        {
            // The Global\ prefix makes the name visible in all sessions, so the check covers the
            // whole machine and not one session.
            return new Mutex(false, "Global\\" + appGuid);
        }

        /// <summary>
        /// True when another process holds the mutex.
        /// </summary>
        public bool IsApplicationRunning(Mutex mutex)
        {
            try
            {
                // A zero timeout makes this a check, not a wait; on success this process now owns
                // the mutex and keeps it.
                return !mutex.WaitOne(0, false);
            }
            catch (AbandonedMutexException)
            {
                // An abandoned mutex is now owned by this process, so no other instance counts as
                // running.
                return false;
            }
        }

        public string GetCurrentWindowsUserNameWithDomain()
        {
            return WindowsIdentity.GetCurrent().Name;
        }

        public Version GetOsVersion()
        {
            // Without an application manifest that declares newer Windows versions,
            // Environment.OSVersion can report a lower version.
            return Environment.OSVersion.Version;
        }

        public bool Is64BitOperatingSystem()
        {
            // True on 64-bit Windows even when this process runs as 32-bit.
            return Environment.Is64BitOperatingSystem;
        }

        public bool CompareUsersInDomainContext(string userAUsername, string userAContext, string userBUsername, string userBContext)
        {
            return CompareUsers(ContextType.Domain, userAUsername, userAContext, userBUsername, userBContext);
        }

        public bool CompareUsersInMachineContext(string userAUsername, string userAContext, string userBUsername, string userBContext)
        {
            return CompareUsers(ContextType.Machine, userAUsername, userAContext, userBUsername, userBContext);
        }

        /// <summary>
        /// Equal names in equal contexts, ignoring case; "." is this machine.
        /// </summary>
        public bool CompareUsersByStrings(string userAUsername, string userAContext, string userBUsername, string userBContext)
        {
            // For example, "bob" in "." equals "BOB" in this machine's name.
            return string.Equals(userAUsername, userBUsername, StringComparison.OrdinalIgnoreCase)
                   && string.Equals(LocalContext(userAContext), LocalContext(userBContext), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Same account by name, else by the security identifier the machine or domain gives each
        /// name; a name that cannot be looked up matches only by name.
        /// </summary>
        public bool CompareUsernames(string userAUsername, string userBUsername)
        {
            // Split into domain and user so each part is compared on its own.
            UserHelper.GetUserNameAndDomain(userAUsername, out var domainA, out var userA);
            UserHelper.GetUserNameAndDomain(userBUsername, out var domainB, out var userB);
            // The cheap string check comes first; the directory lookups below run only when it
            // fails.
            if (CompareUsersByStrings(userA, domainA, userB, domainB))
            {
                return true;
            }
            try
            {
                // Machine context first, then domain; any lookup failure, such as an unreachable
                // domain, means the names do not match.
                return CompareUsersInMachineContext(userA, domainA, userB, domainB) || CompareUsersInDomainContext(userA, domainA, userB, domainB);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public ServiceController[] GetServices()
        {
            return ServiceController.GetServices();
        }

        public IEnumerable<IPEndPoint> GetActiveListeners()
        {
            // Only TCP listeners are returned; UDP ports are not included.
            return IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners();
        }

        private string LocalContext(string context)
        {
            // For example, "." on a machine named HOST becomes HOST, so it equals an explicit
            // HOST.
            return context == "." ? GetMachineName() : context;
        }

        private bool CompareUsers(ContextType contextType, string userAUsername, string userAContext, string userBUsername, string userBContext)
        {
            // A machine context ignores the given name and uses this machine; a domain context
            // uses the given domain name.
            using (var contextA = new PrincipalContext(contextType, contextType == ContextType.Machine ? null : userAContext))
            using (var contextB = new PrincipalContext(contextType, contextType == ContextType.Machine ? null : userBContext))
            {
                // FindByIdentity returns null when the name is not found.
                var userA = UserPrincipal.FindByIdentity(contextA, userAUsername);
                var userB = UserPrincipal.FindByIdentity(contextB, userBUsername);
                // Both must be found, so two unknown names never match here.
                return userA != null && userB != null && userA.Sid == userB.Sid;
            }
        }
    }
}
