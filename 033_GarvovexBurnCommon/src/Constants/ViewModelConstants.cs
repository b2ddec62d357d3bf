/*
 * String identifiers for the installer's view models, and every value ends in ViewModel. Being
 * constants, their values are copied into callers at compile time, so callers in other assemblies
 * must be rebuilt after a value changes.
 */
namespace Garvovex.Burn.Common.Constants
{
    public static class ViewModelConstants
    {
        public const string GENERAL_INFORMATION_VIEW_MODEL = "GeneralInformationViewModel";
        /// <summary>
        /// A different value from COMMANDLINE_HELP_WINDOW_VIEW_MODEL; the two are not
        /// interchangeable.
        /// </summary>
        public const string COMMANDLINE_HELP_VIEW_MODEL = "CommandLineHelpViewModel";
        /// <summary>
        /// The value reads InstallFailed, not InstallFailure as in the constant name.
        /// </summary>
        public const string INSTALL_FAILURE_VIEW_MODEL = "InstallFailedViewModel";
        public const string PROGRESS_VIEW_MODEL = "ProgressViewModel";
        /// <summary>
        /// Distinct from PROGRESS_VIEW_MODEL only by its Generic prefix.
        /// </summary>
        public const string GENERIC_PROGRESS_VIEW_MODEL = "GenericProgressViewModel";
        public const string WELCOME_VIEW_MODEL = "WelcomeViewModel";
        public const string LICENSE_AGREEMENT_VIEW_MODEL = "LicenseAgreementViewModel";
        public const string WELCOME_SPLASH_VIEW_MODEL = "WelcomeSplashViewModel";
        public const string MAIN_WINDOW_VIEW_MODEL = "MainWindowViewModel";
        public const string COMMANDLINE_HELP_WINDOW_VIEW_MODEL = "CommandLineHelpWindowViewModel";
        public const string BROWSE_VIEW_MODEL = "BrowseViewModel";
        public const string FEATURE_SELECTION_VIEW_MODEL = "FeatureSelectionViewModel";
        public const string MAINTENANCETYPE_VIEW_MODEL="MaintenanceTypeViewModel";
        public const string UNINSTALLVERIFICATION_VIEW_MODEL = "UninstallVerificationViewModel";
        public const string READY_TO_BE_INSTALLED_VIEW_MODEL = "ReadyToBeInstalledViewModel";
        /// <summary>
        /// The value carries a Generic prefix that the constant name lacks, and
        /// SENSE_SUCCESS_VIEW_MODEL holds a different value.
        /// </summary>
        public const string SUCCESS_VIEW_MODEL = "GenericSuccessViewModel";
        public const string SENSE_SUCCESS_VIEW_MODEL = "SenseSuccessViewModel";
        public const string READY_TO_UNINSTALL_VIEW_MODEL = "ReadyToUninstallViewModel";
        public const string READY_TO_REMOVE_PATCH_VIEW_MODEL = "ReadyToRemovePatchViewModel";
        public const string SERVICE_AUTHENTICATION_VIEW_MODEL = "ServiceAuthenticationViewModel";
        public const string WEBSITE_VIEW_MODEL = "WebsiteViewModel";
        public const string IMAGE_CAROUSEL_VIEW_MODEL = "ImageCarouselViewModel";
        public const string SUMMARY_VIEW_MODEL = "SummaryViewModel";
        public const string PREREQUISITE_VIEW_MODEL = "PrerequisiteViewModel";
    }
}
