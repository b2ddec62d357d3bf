using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    /// <summary>
    /// The page after a failed run; it names the action that failed and the setup log.
    /// </summary>
    public class FailureFlow : ViewFlow
    {
        public FailureFlow(IFlowTools flowTools, FailureFlowConfig config, IViewDisplayer viewDisplayer) : base(flowTools, config, viewDisplayer)
        {
        }

        public override ViewFlowEnum FlowId => ViewFlowEnum.Failure;

        public override void NavigateBegin()
        {
            base.NavigateBegin();
            var failureUiConfig = (FailureUiConfig)Config.ViewDisplayerArgs.Configuration;
            // Empty install part: a fresh install uses FAILURE_VIEW_TITLE_TEXT, a patch removal
            // FAILURE_VIEW_UNINSTALL_PATCH_TITLE_TEXT.
            var actionName = LaunchActionName(string.Empty, "UNINSTALL_PATCH_");
            failureUiConfig.Title = string.Format(GetString("FAILURE_VIEW_" + actionName + "TITLE_TEXT"), failureUiConfig.ProductConfig.ProductName);
            failureUiConfig.Information = string.Format(GetString("FAILURE_VIEW_" + actionName + "ERROR_TEXT"), failureUiConfig.ProductConfig.ProductName);
            // Filled on every show, so the page carries the latest progress result and
            // WixBundleLog, the path Burn gives the bundle log.
            failureUiConfig.Result = failureUiConfig.ProgressResults.Result;
            failureUiConfig.SetupLogFile = FlowTools.PropertyHandler.GetStringProperty("WixBundleLog");
        }
    }
}
