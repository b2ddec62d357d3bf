/*
 * Collects the settings for the maintenance screens, including prerequisites, server and desktop
 * maintenance, progress, uninstall and a general error view. Unlike the sibling flows, it builds
 * its own InitConfiguration from the product configuration and takes the existing setup from it,
 * so callers supply neither. The base class gets a null existing setup, and the property is filled
 * afterwards.
 */
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Sense.ConfigDepricated
{
    public class MaintenanceUIConfiguration : BaseViewConfiguration, IFallbackConfiguration
    {
        public PrerequisiteConfiguration PrerequisiteConfiguration { get; set; }
        public ServerMaintenanceUIConfiguration ServerMaintenanceUiConfiguration { get; set; }
        public DesktopMaintenanceUIConfiguration DesktopMaintenanceUiConfiguration { get; set; }
        public ProgressUIConfiguration ProgressUiConfiguration { get; set; }
        public UninstallUIConfiguration UninstallUiConfiguration { get; set; }
        public InitConfiguration InitConfiguration { get; set; }
        public ErrorUIConfiguration GeneralErrorUiConfiguration { get; set; }
        /// <summary>
        /// This is not set by the constructor, so it stays null until a caller assigns it.
        /// </summary>
        public string InstallDir { get; set; }

        public MaintenanceUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, bool skipUserValidation = true)
            : base(resourceHandler, productConfiguration, null)
        {
            InitConfiguration = new InitConfiguration(productConfiguration);
            // This must run before the child constructors below, because each of them reads
            // ExistingSetup.
            ExistingSetup = InitConfiguration.ExistingSetup;

            PrerequisiteConfiguration = new PrerequisiteConfiguration(resourceHandler, productConfiguration, ExistingSetup);
            // The user-validation flag (default true) reaches only the server maintenance screen,
            // which receives the whole init configuration instead of the product configuration and
            // existing setup.
            ServerMaintenanceUiConfiguration = new ServerMaintenanceUIConfiguration(resourceHandler, skipUserValidation, InitConfiguration);
            DesktopMaintenanceUiConfiguration = new DesktopMaintenanceUIConfiguration(resourceHandler, productConfiguration, ExistingSetup);
            ProgressUiConfiguration = new ProgressUIConfiguration(resourceHandler, productConfiguration, ExistingSetup);
            UninstallUiConfiguration = new UninstallUIConfiguration(resourceHandler, productConfiguration, ExistingSetup);
            GeneralErrorUiConfiguration = new ErrorUIConfiguration(resourceHandler, productConfiguration, ExistingSetup);
        }
    }

    /// <summary>
    /// Adds an install-summary child to the generic progress settings, built from the same three
    /// inputs the base receives.
    /// </summary>
    public class ProgressUIConfiguration : GenericProgressUIConfiguration
    {
        public ProgressUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            SenseInstallSummaryUiConfiguration = new InstallSummaryUIConfiguration(resourceHandler, productConfiguration, existingSetup);
        }
        public InstallSummaryUIConfiguration SenseInstallSummaryUiConfiguration { get; set; }
    }
}
