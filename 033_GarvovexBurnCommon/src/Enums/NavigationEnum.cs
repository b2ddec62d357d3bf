namespace Garvovex.Burn.Common.Enums
{
    /// <summary>
    /// Values are implicit: WelcomeView is 1 and ExtensionBundleLicenseView is 17. The numbers do
    /// not line up with ViewFlowEnum.
    /// </summary>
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
        ExtensionBundleLicenseView,
        // The views under the names the navigation mappers use
        Welcome = WelcomeView,
        License = LicenseAgreementView,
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
        HostnameDialog,
        RepositoryRoleDialog,
        // How a navigation flow moves to its next view
        Next,
        Back,
        DisplayFromInit,
        DisplayStorageDir,
        InstallLocationError,
        ReadyToInstall,
        ProgressFromNavigation,
        UninstallFromNavigation,
        MaintenanceFromPrereq,
        RepairFromNavigation
    }
}
