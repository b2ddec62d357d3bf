/*
 * Runs pre-install system checks and reports most of them as a ValidationEnum of Pass, Error or
 * NotRun, while PortsInUse returns the ports already taken. Registry reads, the machine name and
 * active listeners come through ISystemDependencyManager, and folder checks through
 * IFileSystemManager. Account lookups, drive space, processes and the installer mutex use .NET
 * APIs directly. The checks share no state and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Prerequisite
{
    public class PrerequisiteValidator : IPrerequisiteValidator
    {
        private readonly ISystemDependencyManager _systemDependencyManager;
        private readonly IFileSystemManager _fileSystemManager;

        public PrerequisiteValidator(ISystemDependencyManager systemDependencyManager, IFileSystemManager fileSystemManager)
        {
            _systemDependencyManager = systemDependencyManager;
            _fileSystemManager = fileSystemManager;
        }

        public ValidationEnum ServiceNotEnabled(string serviceName)
        {
            const int serviceIsDisabled = 4;

            // The service's Start value is read with 0 as the default, so a missing service or
            // missing value passes; only the value in serviceIsDisabled fails.
            var serviceStartType = _systemDependencyManager.GetRegistryKey<int>(@"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\" + serviceName, "Start", 0);

            if (serviceStartType != serviceIsDisabled)
            {
                return ValidationEnum.Pass;   
            }

            return ValidationEnum.Error;
        }

        public ValidationEnum IsAdminUser(string userWithDomain)
        {
            if (string.IsNullOrEmpty(userWithDomain))
                return ValidationEnum.NotRun;

            // Names that start with the machine name or "." are looked up in the local machine
            // context, and all others in the domain; e.g. "HOST\admin" on machine HOST is treated
            // as local.
            ContextType contextType = userWithDomain.StartsWith(_systemDependencyManager.GetMachineName()) || userWithDomain.StartsWith(".") ? ContextType.Machine : ContextType.Domain;

            var adminAccountUser = UserPrincipal.FindByIdentity(new PrincipalContext(contextType), userWithDomain);

            // An unknown user leaves userSid null, so no member matches and the result is Error.
            var userSid = adminAccountUser?.Sid;

            var administratorsGroupSid = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);

            var administrators = GroupPrincipal.FindByIdentity(new PrincipalContext(ContextType.Machine), IdentityType.Sid, administratorsGroupSid.Value);

            if (administrators == null)
                return ValidationEnum.NotRun;

            // GetMembers(true) also walks nested groups, so membership through another group
            // counts.
            if (administrators.GetMembers(true).Any(member => member.Sid.Equals(userSid)))
            {
                return ValidationEnum.Pass;
            }

            return ValidationEnum.Error;
        }

        public List<int> PortsInUse(List<int> ports)
        {
            var ipEndPoints = _systemDependencyManager.GetActiveListeners();

            // E.g. ports 80 and 443 with only 443 listened on return [443]; the input order and
            // any repeated entries are kept.
            return ports.Where(port => ipEndPoints.Any(endPoint => endPoint.Port == port)).ToList();
        }

        /// <summary>
        /// Fails when the folder of a repository database exists and holds anything.
        /// </summary>
        public ValidationEnum NoExistingDatabaseExists(string databasePath)
        {
            return _fileSystemManager.FolderExists(databasePath) && !_fileSystemManager.IsDirectoryEmpty(databasePath) ? ValidationEnum.Error : ValidationEnum.Pass;
        }

        public ValidationEnum SufficientDiskspace(string path, long requiredDiskSpace)
        {
            var drive = new DriveInfo(_fileSystemManager.GetPathRoot(path));

            // Free space exactly equal to the requirement counts as too little; e.g. 100 bytes
            // free with 100 required is Error. A relative path gives an empty root, which
            // DriveInfo rejects with an exception.
            if (drive.AvailableFreeSpace <= requiredDiskSpace)
                return ValidationEnum.Error;

            return ValidationEnum.Pass;
        }

        public ValidationEnum DetectProcess(string processName)
        {
            // Process.GetProcessesByName takes the name without the .exe extension; any running
            // match gives Error.
            if (Process.GetProcessesByName(processName).FirstOrDefault() != null)
            {
                return ValidationEnum.Error;
            }

            return ValidationEnum.Pass;            
        }

        public ValidationEnum DetectInstaller()
        {
            Mutex mutex = null;
            var gotMutex = false;

            try
            {
                // Probes the system-wide Windows Installer execution mutex; if it cannot be taken
                // within 500 ms, another installation is running and the check fails.
                mutex = Mutex.OpenExisting(@"Global\_MSIExecute", MutexRights.Synchronize | MutexRights.Modify);
                gotMutex = mutex.WaitOne(500, false);
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // A mutex that does not exist, or one that is disposed, means no installation
                // holds it, so the check passes.
                gotMutex = true;
            }
            catch (ObjectDisposedException)
            {
                gotMutex = true;
            }
            finally
            {
                // Releases the mutex only after it was acquired, so the probe never keeps holding
                // it.
                if (mutex != null && gotMutex)
                    mutex.ReleaseMutex();
            }

            if (!gotMutex)
            {
                return ValidationEnum.Error;
            }

            return ValidationEnum.Pass;
        }
    }
}
