using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Sense.ConfigDepricated;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    /// <summary>
    /// The page showing the apply; its title names the action that runs.
    /// </summary>
    public class ProgressFlow : ViewFlow
    {
        public ProgressFlow(IFlowTools flowTools, ProgressFlowConfig config, IViewDisplayer viewDisplayer) : base(flowTools, config, viewDisplayer)
        {
        }

        public override ViewFlowEnum FlowId => ViewFlowEnum.Progress;

        public override void NavigateBegin()
        {
            base.NavigateBegin();
            var progressUiConfig = (ProgressUiConfig)Config.ViewDisplayerArgs.Configuration;
            // Patch removal here uses REMOVE_PATCH_, not UNINSTALL_PATCH_: a repair gives
            // PROGRESS_VIEW_REPAIR_TITLE_TEXT, a fresh install PROGRESS_VIEW_TITLE_TEXT.
            progressUiConfig.Title = string.Format(GetString("PROGRESS_VIEW_" + LaunchActionName(string.Empty, "REMOVE_PATCH_") + "TITLE_TEXT"), progressUiConfig.ProductConfig.ProductName);
        }
    }
}
