/*
 * Finds the process that started a given process by reading Windows performance counters for the
 * "Process" category. GetIndexedProcessName maps a process id to its counter instance name, and
 * Parent reads that instance's "Creating Process ID" counter and opens the process with that id.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace Garvovex.Connectors.Odbc.QvConnect
{
    public static class ProcessExtensions
    {
        /// <summary>
        /// Counter instances for processes sharing a name differ by suffix, so each instance
        /// starting with the name is checked, highest name first, until its "ID Process" counter
        /// equals pid; null if none match.
        /// </summary>
        private static string GetIndexedProcessName(int pid)
        {
            string processName = Process.GetProcessById(pid).ProcessName;
            var currentProcess = new PerformanceCounterCategory("Process");
            return currentProcess
                   .GetInstanceNames()
                   .Where(inst => inst.StartsWith(processName))
                   .OrderByDescending(x => x)
                   .FirstOrDefault(searchedInstance =>
                   {
                       if (!PerformanceCounterCategory.InstanceExists(searchedInstance, "Process"))
                           return false;
                       using (var perfCounter = new PerformanceCounter("Process", "ID Process", searchedInstance, true))
                           if ((int)perfCounter.NextValue() == pid) return true;
                       return false;
                   });
        }

        public static Process Parent(this Process process)
        {
            var processId = GetIndexedProcessName(process.Id);
            // Instance suffixes can shift as same-named processes exit, so a vanished name is
            // looked up again.
            if (!string.IsNullOrEmpty(processId) && !PerformanceCounterCategory.InstanceExists(processId, "Process"))
            {
                processId = GetIndexedProcessName(process.Id);
            }
            var parentPerfCounter = new PerformanceCounter("Process", "Creating Process ID", processId);
            return Process.GetProcessById((int)parentPerfCounter.NextValue());
        }

    }
}
