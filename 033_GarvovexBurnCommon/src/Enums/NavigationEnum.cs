/*
 * Views the installer can show and, from 20 up, moves between them. The views take implicit values
 * 0 to 17, the aliases reuse them, and the dialogs continue at 18 and 19.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum NavigationEnum
    {
        Undefined,
        WelcomeView,
        LicenseAgreementView,
        InstallProgressView,
        GeneralInformationView,
        InstallFailureView,
        InstallLocationView,
        MaintenanceTypeView,
        ReadyToBeInstalledView,
        SuccessView,
        ReadyToUninstallView,
        ReadyToRemovePatchView,
        ServiceAuthentiationView,
        WebsiteView,
        SummaryView,
        PrerequisiteView,
        DesktopStorageLocationView,
        /// <summary>
        /// A member inserted among the implicit values pushes this one to 18, where it collides
        /// with HostnameDialog.
        /// </summary>
        ExtensionBundleLicenseView,
        // The views under the names the navigation mappers use
        Welcome = WelcomeView,
        License = LicenseAgreementView,
        /// <summary>
        /// License and AcceptEUAReference both equal LicenseAgreementView, which is 2. Install and
        /// Progress both equal InstallProgressView, which is 3. A switch statement therefore cannot
        /// list both names of a pair.
        /// </summary>
        AcceptEUAReference = LicenseAgreementView,
        Install = InstallProgressView,
        Progress = InstallProgressView,
        Information = GeneralInformationView,
        Failure = InstallFailureView,
        Browse = InstallLocationView,
        MaintenanceType = MaintenanceTypeView,
        ReadyToBeInstalled = ReadyToBeInstalledView,
        Success = SuccessView,
        ReadyToUninstall = ReadyToUninstallView,
        ReadyToRemovePatch = ReadyToRemovePatchView,
        ServiceCredentials = ServiceAuthentiationView,
        WebSite = WebsiteView,
        Summary = SummaryView,
        Prerequisite = PrerequisiteView,
        HostnameDialog = 18,
        RepositoryRoleDialog = 19,
        // How a navigation flow moves to its next view
        Next = 20,
        Back = 21,
        DisplayFromInit = 22,
        DisplayStorageDir = 23,
        InstallLocationError = 24,
        ReadyToInstall = 25,
        ProgressFromNavigation = 26,
        UninstallFromNavigation = 27,
        MaintenanceFromPrereq = 28,
        RepairFromNavigation = 29
    }
}
