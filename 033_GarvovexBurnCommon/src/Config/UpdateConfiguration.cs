/*
 * View configuration that keeps the init configuration and derives a general-information
 * configuration from the same resource handler and product configuration.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class UpdateConfiguration : BaseViewConfiguration
    {
        public UpdateConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, InitConfiguration initConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            InitInstallConfiguration = initConfiguration;
            // Passes the inherited ExistingSetup property rather than the existingSetup parameter;
            // the base constructor has already run by this line.
            ReadyToUpdateUiConfiguration = new GeneralInformationConfiguration(resourceHandler, productConfiguration, ExistingSetup);
        }

        public InitConfiguration InitInstallConfiguration { get; set; }
        public GeneralInformationConfiguration ReadyToUpdateUiConfiguration { get; set; }
    }
}
