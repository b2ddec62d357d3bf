/*
 * Collects the pages offered when maintaining a server install, repair, modify, patch removal and
 * the maintenance-type choice, all built from the one InitConfiguration. The constructor turns
 * running-service detection on and hides the start option, while IsPatch stays false until set.
 */
namespace Garvovex.Burn.Common.Config
{
    using Garvovex.Burn.Common.Entities;
    using Garvovex.Burn.Common.Enums;
    using Garvovex.Burn.Common.Interfaces;
    using SelneTro.Communication;

    public class ServerMaintenanceUIConfiguration : BaseViewConfiguration
    {
        public ServerMaintenanceUIConfiguration(IResourceHandler resourceHandler, bool skipUserValidation, InitConfiguration initConfiguration) : base(resourceHandler, initConfiguration.ProductConfiguration, initConfiguration.ExistingSetup)
        {
            ProductConfiguration productConfiguration = initConfiguration.ProductConfiguration;
            ExistingSetupEntity setupEntity = initConfiguration.ExistingSetup;
            InitConfiguration = initConfiguration;

            RepairUiConfiguration = new RepairUIConfiguration(resourceHandler, productConfiguration, setupEntity);
            // The modify configuration pulls product and existing setup from initConfiguration
            // itself and builds its own separate pages, including install location, database and
            // host, so none of those objects is shared with the other children here.
            ModifyUiConfiguration = new ModifyUIConfiguration(resourceHandler, skipUserValidation, initConfiguration);
            UninstallPatchUiConfiguration = new UninstallPatchUiConfiguration(resourceHandler, productConfiguration, setupEntity);
            // Cast with as, so a product configuration that is not a ProductConfig arrives as
            // null.
            MaintenanceTypeUiConfiguration = new MaintenanceTypeUIConfiguration(productConfiguration as ProductConfig, setupEntity);
            DetectRunningService = true;
            StartQmcIsVisible = false;
        }

        public UninstallPatchUiConfiguration UninstallPatchUiConfiguration { get; set; }
        public RepairUIConfiguration RepairUiConfiguration { get; set; }
        public ModifyUIConfiguration ModifyUiConfiguration { get; set; }

        public MaintenanceTypeUIConfiguration MaintenanceTypeUiConfiguration { get; set; }
        public InitConfiguration InitConfiguration { get; set; }
        public bool IsPatch { get; set; }
        public bool DetectRunningService { get; set; }
        public bool StartQmcIsVisible { get; set; }
    }
}
