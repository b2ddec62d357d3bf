using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    /// <summary>
    /// The page confirming a removal, of the product or of its patch.
    /// </summary>
    public class ReadyToUninstallFlow : ViewFlow
    {
        public ReadyToUninstallFlow(IFlowTools flowTools, ReadyToUninstallFlowConfig config, IViewDisplayer viewDisplayer) : base(flowTools, config, viewDisplayer)
        {
        }

        public override ViewFlowEnum FlowId => ViewFlowEnum.ReadyToUninstall;

        public override void Setup()
        {
            base.Setup();
            var readyToUninstallUiConfig = (ReadyToUninstallUiConfig)Config.ViewDisplayerArgs.Configuration;
            // The prefix picks patch or product keys, e.g.
            // GENERAL_INFORMATION_VIEW_UNINSTALL_PATCH_VERIFICATION_TITLE for a patch.
            var verification = readyToUninstallUiConfig.ProductConfig.IsPatch ? "GENERAL_INFORMATION_VIEW_UNINSTALL_PATCH_VERIFICATION_" : "GENERAL_INFORMATION_VIEW_UNINSTALL_VERIFICATION_";
            // Only the title takes the product name.
            readyToUninstallUiConfig.Title = string.Format(GetString(verification + "TITLE"), readyToUninstallUiConfig.ProductConfig.ProductName);
            readyToUninstallUiConfig.Information = GetString(verification + "INFORMATION");
            readyToUninstallUiConfig.Information2 = GetString(verification + "INFORMATION2");
            // Read once in Setup, not on each show.
            readyToUninstallUiConfig.CurrentUserName = FlowTools.UserManager.GetCurrentUsername();
        }
    }
}
