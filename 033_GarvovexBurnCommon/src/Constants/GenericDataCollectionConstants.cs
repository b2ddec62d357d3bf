/*
 * Names the keys of a generic data collection record: timing, install outcome, product and
 * installed versions, operating system, processor, memory, machine, language, drive space and
 * installer id. Because they are public const strings, they are exactly what
 * GetConstantsValues<string> returns for this type. The values are camel-case text and some differ
 * from their field names, for example OsName is operatingSystem and ProcessorName is processor, so
 * look keys up through the constant, not the field name.
 */
namespace Garvovex.Burn.Common.Constants
{
    public class GenericDataCollectionConstants
    {
        public const string Timestamp = "timestamp";
        public const string InternalInstall = "internalInstall";
        public const string OsName = "operatingSystem";
        public const string OsVersion = "operatingSystemVersion";
        public const string ProductName = "productName";
        public const string ProductVersion = "productVersion";
        public const string InstalledVersion = "installedVersion";
        public const string SilentInstall = "silentInstall";
        public const string InstallType = "installType";
        public const string Success = "success";
        public const string FailingMsi = "failingMsi";
        public const string FailingCa = "failingCa";
        public const string ConfigTime = "configTime";
        public const string InstallTime = "installTime";
        public const string DashboardBundle = "dashboardBundle";
        public const string VisualizationBundle = "visualizationBundle";
        /// <summary>
        /// These processor, memory and machine keys share their names with properties of
        /// ProcessorProperties, MemoryProperties and ComputerSystemProperties.
        /// </summary>
        public const string ProcessorName = "processor";
        public const string ProcessorClockSpeed = "processorClockSpeed";
        public const string ProcessorCores = "processorCores";
        public const string LogicalProcessors = "logicalProcessors";
        public const string PhysicalProcessors = "physicalProcessors";
        public const string MemoryClockSpeed = "memoryClockSpeed";
        public const string MemoryCapactity = "memoryCapacity";
        public const string MemoryModules = "memoryModules";
        public const string MachineManufacturer = "machineManufacturer";
        public const string MachineModel = "machineModel";
        public const string InstalledLanguage = "installedLanguage";
        public const string Drive = "drive";
        public const string FreeSpace = "freeSpace";
        public const string InstallerId = "installerId";
    }
}
