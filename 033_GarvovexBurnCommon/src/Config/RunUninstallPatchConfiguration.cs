/*
 * Settings for removing a patch: the product configuration is stored and also passed to a new
 * feature-selection group, alongside common server options that start central with a desktop
 * shortcut.
 */
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    public class RunUninstallPatchConfiguration
    {
        public RunUninstallPatchConfiguration(ProductConfiguration productConfiguration)
        {
            ProductConfiguration = productConfiguration;
            RunSetupSetFeaturesConfiguration = new RunSetupSetFeaturesConfiguration(productConfiguration);
            RunSetupCommonServerConfiguration = new RunSetupCommonServerConfiguration();
        }

        public ProductConfiguration ProductConfiguration { get; set; }

        public RunSetupCommonServerConfiguration RunSetupCommonServerConfiguration { get; set; }

        public RunSetupSetFeaturesConfiguration RunSetupSetFeaturesConfiguration { get; set; }
    }
}
