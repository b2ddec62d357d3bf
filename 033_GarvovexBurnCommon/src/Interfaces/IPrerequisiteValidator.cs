/*
 * Machine checks for install prerequisites. Most return a ValidationEnum, while PortsInUse takes a
 * list of ports and returns a list of ints.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IPrerequisiteValidator
    {
        ValidationEnum ServiceNotEnabled(string serviceName);
        ValidationEnum IsAdminUser(string userWithDomain);
        List<int> PortsInUse(List<int> ports);
        ValidationEnum NoExistingDatabaseExists(string databasePath);
        /// <summary>
        /// requiredDiskSpace is a long, so sizes beyond the range of an int can be checked.
        /// </summary>
        ValidationEnum SufficientDiskspace(string path, long requiredDiskSpace);
        ValidationEnum DetectProcess(string processName);
        ValidationEnum DetectInstaller();
    }
}
