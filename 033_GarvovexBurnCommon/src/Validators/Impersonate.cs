/*
 * Runs a callback under the Windows identity of another account, given its domain, user name and
 * password. The public ImpersonateUser drops any impersonation already on the thread, logs the
 * account on through LogonUser, duplicates the token at impersonation level and wraps it in a
 * WindowsIdentity. The private overload then impersonates that identity, runs the callback and
 * undoes the impersonation. Token handles are closed, and the current user is logged, in the
 * finally block on every path.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Validators
{
    public class Impersonate
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Interactive logon type and default logon provider, both passed to LogonUser.
        /// </summary>
        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_PROVIDER_DEFAULT = 0;

        public Impersonate(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Returns the callback's result, or null when LogonUser refuses the credentials. A
        /// Win32Exception passes through. Any other failure, including a failed RevertToSelf, is
        /// rethrown as a Win32Exception built from the last Win32 error code.
        /// </summary>
        public T ImpersonateUser<T>(string domainName, string userName, string password, Func<T> func)
            where T : class
        {
            IntPtr token = IntPtr.Zero;
            IntPtr duplicateToken = IntPtr.Zero;
            try
            {
                // Removes any impersonation already on the thread, so the "before" log line shows
                // the process's own identity.
                if (!Impersonate.RevertToSelf())
                {
                    throw new Exception("Failed to terminate impersonation.");
                }
                _logger.AppendToLog("Before impersonation: " + GetCurrentUserName());
                if (Impersonate.LogonUser(userName, domainName, password, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, ref token) == 0)
                {
                    return default(T);
                }
                // Level 2 is SecurityImpersonation in the Win32 impersonation-level enumeration,
                // which lets the thread act as the account on the local machine.
                duplicateToken = this.CreateNewAccessToken(token, 2, duplicateToken);
                var windowsIdentity = new WindowsIdentity(duplicateToken);
                return this.ImpersonateUser(windowsIdentity, func);
            }
            catch (Win32Exception win32Exception)
            {
                throw win32Exception;
            }
            catch
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            finally
            {
                // Handles are closed whether the callback succeeded, the logon was refused or an
                // exception was thrown. A zero value means that handle was never obtained.
                if (token != IntPtr.Zero)
                {
                    Impersonate.CloseHandle(token);
                }
                if (duplicateToken != IntPtr.Zero)
                {
                    Impersonate.CloseHandle(duplicateToken);
                }
                _logger.AppendToLog("After finished impersonation: " + GetCurrentUserName());
            }
        }

        private static string GetCurrentUserName()
        {
            WindowsIdentity current = WindowsIdentity.GetCurrent();
            if (current != null)
            {
                return current.Name;
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads the thread identity with the given access level; it is used while impersonation is
        /// in effect.
        /// </summary>
        private static string GetCurrentUserName(TokenAccessLevels tokenAccessLevel)
        {
            WindowsIdentity current = WindowsIdentity.GetCurrent(tokenAccessLevel);
            if (current != null)
            {
                return current.Name;
            }
            return string.Empty;
        }

        private IntPtr CreateNewAccessToken(IntPtr token, int securityImpersonation, IntPtr tokenDuplicate)
        {
            // A nonzero return means success. On failure the error code is logged and then thrown
            // as a Win32Exception.
            if (Impersonate.DuplicateToken(token, securityImpersonation, ref tokenDuplicate) != 0)
            {
                return tokenDuplicate;
            }
            _logger.AppendToLog("DuplicateToken() failed with error code: " + Marshal.GetLastWin32Error());
            throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        private T ImpersonateUser<T>(WindowsIdentity impersonatedUser, Func<T> func)
            where T : class
        {
            T data;
            // If the callback throws, disposing the context at the end of the using block still
            // reverts the impersonation.
            using (WindowsImpersonationContext winImpCon = impersonatedUser.Impersonate())
            {
                _logger.AppendToLog(string.Concat("Impersonation success: UserName: ",
                    GetCurrentUserName(TokenAccessLevels.MaximumAllowed)));
                data = func.Invoke();
                // Undone explicitly before logging, so the result is kept and the rest of this
                // method runs as the original identity.
                winImpCon.Undo();
                _logger.AppendToLog("Impersonation undone.");
            }
            return data;
        }

        [DllImport("advapi32.dll", CharSet=CharSet.Auto, SetLastError=true)]
        public static extern bool RevertToSelf();

        [DllImport("advapi32.dll")]
        public static extern int LogonUser(string lpszUserName, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

        [DllImport("advapi32.dll", CharSet=CharSet.Auto, SetLastError=true)]
        public static extern int DuplicateToken(IntPtr hToken, int impersonationLevel, ref IntPtr hNewToken);

        [DllImport("kernel32.dll", CharSet=CharSet.Auto, SetLastError=true)]
        public static extern bool CloseHandle(IntPtr handle);
    }
}
