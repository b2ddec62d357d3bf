/*
 * Composes a quick upgrade from two parts, a desktop upgrade configuration and a server
 * quick-upgrade configuration, both created in the constructor with the same product
 * configuration, existing setup and the init configuration's persisted configuration.
 */
using System.Net.NetworkInformation;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class QuickUpgradeUIConfiguration : BaseViewConfiguration
    {
        public QuickUpgradeUIConfiguration(IResourceHandler resourceHandler, 
            string postgreBinariesFolder, ExistingSetupEntity existingSetup, ProductConfiguration productConfiguration, InitConfiguration initConfiguration)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            DesktopUpgradeUiConfiguration = new DesktopUpgradeUIConfiguration(resourceHandler, productConfiguration, initConfiguration.PersistedConfiguration, existingSetup);
            // The destination comes from the inherited ExistingSetup property rather than the
            // existingSetup parameter, and the init configuration is passed both whole and as its
            // HostNameConfiguration and PersistedConfiguration parts.
            ServerSetupQuickUpgradeUiConfiguration = new ServerSetupQuickUpgradeUIConfiguration(resourceHandler, existingSetup, postgreBinariesFolder, ExistingSetup.DestinationEntity, productConfiguration, initConfiguration.HostNameConfiguration, initConfiguration.PersistedConfiguration, initConfiguration);
        }

        public ServerSetupQuickUpgradeUIConfiguration ServerSetupQuickUpgradeUiConfiguration { get; set; }

        public DesktopUpgradeUIConfiguration DesktopUpgradeUiConfiguration { get; set; }
    }
}
