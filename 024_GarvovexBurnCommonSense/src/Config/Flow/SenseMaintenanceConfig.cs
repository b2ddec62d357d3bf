/*
 * Extends the maintenance config with a ready-to-uninstall flow config, which is passed in beside
 * the product and prerequisite settings that go to the base.
 */
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Config.Root;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Sense.Config.Flow
{
    public class SenseMaintenanceConfig : MaintenanceConfig
    {

        /// <summary>
        /// A public field rather than a property; it holds the constructor argument as given.
        /// </summary>
        public ReadyToUninstallFlowConfig ReadyToUninstallUiConfig;

        public SenseMaintenanceConfig(ProductConfig productConfig, ReadyToUninstallFlowConfig readyToUninstallConfiguration, PrerequisiteFlowConfig prerequisiteFlowConfig) : base(productConfig, prerequisiteFlowConfig)
        {
            ReadyToUninstallUiConfig = readyToUninstallConfiguration;
        }
    }
}
