using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    /// <summary>
    /// The welcome page. Custom actions (choosing the folders) are offered on a fresh install.
    /// </summary>
    public class WelcomeFlow : ViewFlow
    {
        private readonly bool _isFreshInstall;

        public WelcomeFlow(IFlowTools flowTools, WelcomeFlowConfig config, IViewDisplayer viewDisplayer, bool isFreshInstall) : base(flowTools, config, viewDisplayer)
        {
            // Fixed when the flow is built; Setup copies it once, so later changes of the pending
            // action do not change it.
            _isFreshInstall = isFreshInstall;
        }

        public override ViewFlowEnum FlowId => ViewFlowEnum.Welcome;

        public override void Setup()
        {
            base.Setup();
            var welcomeUiConfig = (WelcomeUiConfig)Config.ViewDisplayerArgs.Configuration;
            welcomeUiConfig.IsPatch = welcomeUiConfig.ProductConfig.IsPatch;
            welcomeUiConfig.IsCustomActionEnabled = _isFreshInstall;
        }
    }
}
