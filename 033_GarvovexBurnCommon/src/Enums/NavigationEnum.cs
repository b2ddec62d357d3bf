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
        ExtensionBundleLicenseView
    }
}
