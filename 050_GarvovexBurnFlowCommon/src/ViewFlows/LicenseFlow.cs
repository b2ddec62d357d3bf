using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    /// <summary>
    /// The licence page. Its Apply accepts the licence and goes on; its Finish leaves setup.
    /// </summary>
    public class LicenseFlow : ViewFlow
    {
        public LicenseFlow(IFlowTools flowTools, LicenseFlowConfig config, IViewDisplayer viewDisplayer) : base(flowTools, config, viewDisplayer)
        {
        }

        public override ViewFlowEnum FlowId => ViewFlowEnum.License;

        /// <summary>
        /// Replaces the base mapping, so Apply here becomes Next, never Proceed; Finish becomes
        /// Cancel; other buttons pass as pressed.
        /// </summary>
        protected override ButtonEnum MapButton(ButtonEnum buttonEnum)
        {
            switch (buttonEnum)
            {
                case ButtonEnum.Apply: return ButtonEnum.Next;
                case ButtonEnum.Finish: return ButtonEnum.Cancel;
                default: return buttonEnum;
            }
        }
    }
}
