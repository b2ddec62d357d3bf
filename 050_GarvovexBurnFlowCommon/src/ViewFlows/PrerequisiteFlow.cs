using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    /// <summary>
    /// The page listing what the prerequisite checks found.
    /// </summary>
    public class PrerequisiteFlow : ViewFlow
    {
        public PrerequisiteFlow(IFlowTools flowTools, PrerequisiteFlowConfig config, IViewDisplayer viewDisplayer) : base(flowTools, config, viewDisplayer)
        {}

        public override ViewFlowEnum FlowId => ViewFlowEnum.Prerequisite;

        public override void Setup()
        {
            base.Setup();
            // Title and information are fixed, so they are set once; Execute calls Setup only on
            // the first show.
            var prerequisiteUiConfig = (PrerequisiteUiConfig)Config.ViewDisplayerArgs.Configuration;
            prerequisiteUiConfig.Title = GetString("PREREQUISITE_VIEW_TITLE");
            prerequisiteUiConfig.Information = GetString("PREREQUISITE_VIEW_INFORMATION");
        }
    }
}
