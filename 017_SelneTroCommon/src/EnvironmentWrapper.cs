/*
 * Reports available physical memory and the OS version string, and remembers the memory available
 * when the instance was created so later readings can be compared with it.
 */
using System;
using Microsoft.VisualBasic.Devices;

namespace SelneTro.Common
{
    public class EnvironmentWrapper : IEnvironmentWrapper
    {
        private readonly ulong _startAvailablePhysicalMemory;
        private readonly ComputerInfo _computerInfo;

        public EnvironmentWrapper()
        {
            _computerInfo = new ComputerInfo();
            // Must follow creating _computerInfo, because the getter reads it.
            _startAvailablePhysicalMemory = CurrentAvailablePhysicalMemory;
        }

        public ulong StartingAvailablePhysicalMemory
        {
            get { return _startAvailablePhysicalMemory; }
        }

        public ulong CurrentAvailablePhysicalMemory
        {
            get { return _computerInfo.AvailablePhysicalMemory; }
        }

        public string OsVersionString
        {
            get { return Environment.OSVersion.VersionString; }
        }
    }
}
