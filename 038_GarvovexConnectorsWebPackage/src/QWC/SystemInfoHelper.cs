/*
 * Builds two one-line diagnostic strings from process and runtime facts. The first summarizes
 * setup: product variant, application version, process id, machine name and CLR version. The
 * second summarizes the garbage collector settings and the processor count.
 */
using APIConnectorInterfaces;
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.SDK.Common.Utilities;
using GarvovexView.Qvx.QvxLibrary;
using System;
using System.Diagnostics;
using System.Runtime;

namespace Garvovex.Connectors.WebPackage.QWC
{
    public class SystemInfoHelper
    {
        public static string GetSystemInfoMessage(eProductVariant productVariant)
        {
            // Falls back to NA when reading the version throws, so the message is still produced.
            // The exception text is passed to DebugHelper.Fail.
            string assemblyFileVersion = @"NA";
            try
            {
                assemblyFileVersion = VersionUtils.GetApplicationVersion();
            }
            catch (Exception ex)
            {
                DebugHelper.Fail($"Could not get version ({ex})");
            }

            int processId = Process.GetCurrentProcess()
                                   .Id;
            string machName = Environment.MachineName;
            Version clrVersion = Environment.Version;
            return $"{productVariant} setup complete, v{assemblyFileVersion}, pid={processId}, machine={machName}, CLR Version={clrVersion}";
        }

        public static string GetGcInfo()
        {
            // IsServerGC is reported as Server or Workstation rather than as a bare boolean.
            string gcModeString = GCSettings.IsServerGC ? @"Server" : @"Workstation";
            GCLargeObjectHeapCompactionMode lohCompactionMode = GCSettings.LargeObjectHeapCompactionMode;
            GCLatencyMode latencyMode = GCSettings.LatencyMode;
            int cpuCount = Environment.ProcessorCount;
            return $@"GC details: Mode = {gcModeString}, LOH compaction mode = {lohCompactionMode}, Latency mode = {latencyMode}, CPU count = {cpuCount}";
        }
    }
}
