/*
 * Root settings for an install flow, adding prerequisite-flow settings and its own existing-setup
 * record to the navigation base.
 */
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Config.Navigation;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config.Root
{
    public class InstallConfig : NavigationConfig
    {
        public InstallConfig(ProductConfig productConfig, PrerequisiteFlowConfig prerequisiteFlowConfig) : base(productConfig)
        {
            PrerequisiteFlowConfig = prerequisiteFlowConfig;
            // A fresh record whose constructor sets ServicesAreRunning to true and creates an
            // empty DestinationEntity.
            ExistingSetup = new ExistingSetupEntity();
        }

        public ExistingSetupEntity ExistingSetup { get; set; }
        public PrerequisiteFlowConfig PrerequisiteFlowConfig { get; set; }
    }
}
