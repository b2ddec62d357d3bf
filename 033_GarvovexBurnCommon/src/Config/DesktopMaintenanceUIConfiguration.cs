/*
 * Groups the view configurations for desktop maintenance, a maintenance-type choice and a repair
 * page, both built from the same product configuration and existing setup that go to the base
 * class.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class DesktopMaintenanceUIConfiguration : BaseViewConfiguration
    {
        public DesktopMaintenanceUIConfiguration(IResourceHandler resourceHandler,
            ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup) : base(resourceHandler, productConfiguration, existingSetup)
        {
            // The product configuration is cast with as, so a value that is not a ProductConfig
            // reaches MaintenanceTypeUIConfiguration as null instead of throwing here.
            MainteanceConfiguration = new MaintenanceTypeUIConfiguration(productConfiguration as ProductConfig, existingSetup);
            RepairUiConfiguration = new RepairUIConfiguration(resourceHandler, productConfiguration, existingSetup);
        }

        public MaintenanceTypeUIConfiguration MainteanceConfiguration { get; set; }
        public RepairUIConfiguration RepairUiConfiguration { get; set; }
    }
}
