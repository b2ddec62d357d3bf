using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    /// <summary>
    /// The page confirming a repair.
    /// </summary>
    public class ReadyToRepairFlow : ViewFlow
    {
        public ReadyToRepairFlow(IFlowTools flowTools, ReadyToRepairFlowConfig config, IViewDisplayer viewDisplayer) : base(flowTools, config, viewDisplayer)
        {}

        public override ViewFlowEnum FlowId => ViewFlowEnum.ReadyToRepair;

        public override void Setup()
        {
            base.Setup();
            // The texts are fixed, so Setup sets them once.
            var generalInfoUiConfig = (GeneralInfoUiConfig)Config.ViewDisplayerArgs.Configuration;
            generalInfoUiConfig.Title = GetString("GENERAL_INFORMATION_VIEW_REPAIR_VERIFICATION_TITLE");
            generalInfoUiConfig.Information = GetString("GENERAL_INFORMATION_VIEW_REPAIR_VERIFICATION_INFORMATION");
            // A Desktop product gets its own second information text; every other product shares
            // one.
            generalInfoUiConfig.Information2 = GetString(generalInfoUiConfig.ProductConfig.Product == ProductEnum.Desktop
                ? "GENERAL_INFORMATION_VIEW_REPAIR_VERIFICATION_DESKTOP_INFORMATION2"
                : "GENERAL_INFORMATION_VIEW_REPAIR_VERIFICATION_INFORMATION2");
        }
    }
}
