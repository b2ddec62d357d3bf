/*
 * Desktop variant of the apply-complete step: it binds the shared ApplyCompleteFlow to the desktop
 * config, MSI property and init config types. Its only own behaviour is to make Execute run Setup
 * when that has not happened yet, then leave the rest to the base class.
 */
using Garvovex.Burn.Flow.Common.ActionFlows;
using Garvovex.Burn.Common.Sense.Config.Navigation;
using Garvovex.Burn.Common.Sense.Config;
using Garvovex.Burn.Common.Sense.Interfaces;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Flow.Sense.Desktop
{
    public class DesktopApplyCompleteFlow : ApplyCompleteFlow<DesktopApplyCompleteFlowConfig, DesktopMsiProperties, DesktopInitFlowConfig>, IDesktopApplyCompleteFlow
    {
        public DesktopApplyCompleteFlow(IFlowTools flowTools, DesktopApplyCompleteFlowConfig flowConfig, DesktopMsiProperties msiProperties,
            DesktopInitFlowConfig initFlowConfig) : base(flowTools, flowConfig, msiProperties, initFlowConfig)
        {
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Execute()
        {
            // Setup runs here only when SetupHasRun is false, so a caller that goes straight to
            // Execute still gets a prepared flow.
            if(!SetupHasRun) Setup();
            base.Execute();
        }
    }
}
