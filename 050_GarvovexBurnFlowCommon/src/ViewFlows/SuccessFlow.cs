using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    /// <summary>
    /// The page after a successful run; its summary names the action that ran. Products that
    /// install services list them with their start-up result.
    /// </summary>
    public class SuccessFlow<TSuccessUiConfig, TProgressResults> : ViewFlow where TSuccessUiConfig : SuccessUiConfig<TProgressResults> where TProgressResults : ProgressResults
    {
        public SuccessFlow(IFlowTools flowTools, SuccessFlowConfig<TSuccessUiConfig, TProgressResults> config, IViewDisplayer viewDisplayer) : base(flowTools, config, viewDisplayer)
        {
        }

        public override ViewFlowEnum FlowId => ViewFlowEnum.Success;

        public override void NavigateBegin()
        {
            base.NavigateBegin();
            var successFlowConfig = (SuccessFlowConfig<TSuccessUiConfig, TProgressResults>)Config;
            var productName = Config.ViewDisplayerArgs.Configuration.ProductConfig.ProductName;
            // Unlike the failure page, a fresh install has its own part,
            // SUMMARY_VIEW_INSTALL_TITLE_TEXT; an upgrade gives SUMMARY_VIEW_UPGRADE_TITLE_TEXT.
            var actionName = LaunchActionName("INSTALL_", "UNINSTALL_PATCH_");
            successFlowConfig.SummaryTexts.Title = string.Format(GetString("SUMMARY_VIEW_" + actionName + "TITLE_TEXT"), productName);
            successFlowConfig.SummaryTexts.Information = string.Format(GetString("SUMMARY_VIEW_" + actionName + "SUCCESS_TEXT"), productName);
            // Only when the config asks for it; the services go into the ServiceInformation list
            // of the progress results.
            if (successFlowConfig.ProductRetrieveServiceInformation)
            {
                FlowTools.ServiceInfoRetriever.GetServiceInfo(successFlowConfig.ProgressResults.ServiceInformation);
            }
        }
    }
}
