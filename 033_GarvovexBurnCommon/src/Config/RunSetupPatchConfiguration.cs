/*
 * Patch run settings: keeps the product configuration itself for IProductConfiguration and adds
 * fresh common-server and host settings, so a patch run carries no feature or database group on
 * this object.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class RunSetupPatchConfiguration : IProductConfiguration
    {
        public RunSetupPatchConfiguration(ProductConfiguration productConfiguration)
        {
            ProductConfiguration = productConfiguration;
            RunSetupCommonServerConfiguration = new RunSetupCommonServerConfiguration();
            RunSetupHostViewConfiguration = new RunSetupHostViewConfiguration();
        }

        public RunSetupCommonServerConfiguration RunSetupCommonServerConfiguration { get; set; }
        public ProductConfiguration ProductConfiguration { get; set; }
        public RunSetupHostViewConfiguration RunSetupHostViewConfiguration { get; set; }
    }
}
