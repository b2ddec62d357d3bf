/*
 * Builds the view configuration for a custom server upgrade by wrapping one
 * ServerSetupCustomUpgradeUIConfiguration, which receives every constructor argument and holds the
 * per-page settings.
 */
namespace Garvovex.Burn.Common.Config
{
    using Garvovex.Burn.Common.Entities;
    using Garvovex.Burn.Common.Enums;
    using Garvovex.Burn.Common.Interfaces;
    using SelneTro.Communication;

    public class CustomUpgradeUIConfiguration : BaseViewConfiguration
    {
        public CustomUpgradeUIConfiguration(IResourceHandler resourceHandler, 
            string postgreBinariesFolder, ExistingSetupEntity existingSetup, ProductConfiguration productConfiguration, InitConfiguration initConfiguration)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            // The Postgre binaries folder and the init configuration are not kept on this object;
            // they reach only the nested configuration, so callers read them through
            // ServerSetupCustomUpgradeUiConfiguration.
            ServerSetupCustomUpgradeUiConfiguration = new ServerSetupCustomUpgradeUIConfiguration(resourceHandler, existingSetup, postgreBinariesFolder, productConfiguration, initConfiguration);
        }

        public ServerSetupCustomUpgradeUIConfiguration ServerSetupCustomUpgradeUiConfiguration { get; set; }
    }
}
