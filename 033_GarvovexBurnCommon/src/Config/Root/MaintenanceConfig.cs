/*
 * Root settings for a maintenance flow; it has the same shape as the install root, with
 * prerequisite-flow settings and an existing-setup record.
 */
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Config.Navigation;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config.Root
{
    public class MaintenanceConfig : NavigationConfig
    {
        public MaintenanceConfig(ProductConfig productConfig, PrerequisiteFlowConfig prerequisiteFlowConfig) : base(productConfig)
        {
            PrerequisiteFlowConfig = prerequisiteFlowConfig;
            // A fresh record owned by this root and not shared with any install root.
            ExistingSetup = new ExistingSetupEntity();
        }

        public PrerequisiteFlowConfig PrerequisiteFlowConfig { get; set; }

        public ExistingSetupEntity ExistingSetup { get; set; }
    }
}
