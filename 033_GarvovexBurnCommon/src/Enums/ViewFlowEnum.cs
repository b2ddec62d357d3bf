/*
 * Views a navigation flow steps through, with explicit values 0 to 16 and aliases that reuse them.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum ViewFlowEnum
    {
        Undefined = 0,
        Welcome = 1,
        License = 2,
        ReadyToInstall = 3,
        /// <summary>
        /// These numbers differ from NavigationEnum: Progress is 4 here but InstallProgressView is
        /// 3 there, so casting between the two enums picks a different view.
        /// </summary>
        Progress = 4,
        Success = 5,
        MaintenanceType = 6,
        ReadyToUninstall = 7,
        Failure = 8,
        ReadyToRepair = 9,
        ServiceUser = 10,
        InstallLocation = 11,
        Prerequisite = 12,
        Summary = 13,
        DesktopStorageLocation = 14,
        ExtensionBundleLicense = 15,
        // The names the navigation flows use for the same views
        WelcomeView = Welcome,
        LicenseView = License,
        ReadyToInstallView = ReadyToInstall,
        ProgressView = Progress,
        MaintenanceDetailView = MaintenanceType,
        ReadyToUninstallView = ReadyToUninstall,
        ReadyToRepairView = ReadyToRepair,
        InstallationLocationView = InstallLocation,
        PrerequisiteView = Prerequisite,
        StorageLocation = DesktopStorageLocation,
        StorageLocationView = DesktopStorageLocation,
        ExtensionLicense = ExtensionBundleLicense,
        RestoreConfigurationFileView = 16
    }
}
