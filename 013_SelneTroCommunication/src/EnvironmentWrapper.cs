/*
 * Exposes machine memory and OS version figures, reading available physical memory through the
 * Visual Basic ComputerInfo helper.
 */
using System;
using System.Resources;
using Microsoft.VisualBasic.Devices;

namespace SelneTro.Communication
{
    public class EnvironmentWrapper : IEnvironmentWrapper
    {
        private readonly ComputerInfo _computerInfo;
        private readonly ulong _startAvailablePhysicalMemory;

        public EnvironmentWrapper()
        {
            _computerInfo = new ComputerInfo();
            // Captured once at construction so callers can compare current free memory against
            // this baseline; both values are in bytes.
            _startAvailablePhysicalMemory = CurrentAvailablePhysicalMemory;
        }

        public ulong StartingAvailablePhysicalMemory { get
        {
            return _startAvailablePhysicalMemory;
        } }

        public ulong CurrentAvailablePhysicalMemory
        {
            get
            {
                return _computerInfo.AvailablePhysicalMemory;
            }
        }

        public string OsVersionString
        {
            get
            {
                return System.Environment.OSVersion.VersionString;
            }
        }
    }
}
