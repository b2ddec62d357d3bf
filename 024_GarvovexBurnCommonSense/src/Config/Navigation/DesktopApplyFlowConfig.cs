/*
 * Apply flow config for desktop installs; after passing the init config to the base, it copies
 * that config's desktop MSI properties reference.
 */
using Garvovex.Burn.Common.Config.Action;

namespace Garvovex.Burn.Common.Sense.Config.Navigation
{
    public class DesktopApplyFlowConfig : ApplyFlowConfig
    {
        public DesktopMsiProperties DesktopMsiProperties { get; private set; }

        public DesktopApplyFlowConfig(DesktopInitFlowConfig initFlowConfig) : base(initFlowConfig)
        {
            DesktopMsiProperties = initFlowConfig.DesktopMsiProperties;
        }
    }
}
