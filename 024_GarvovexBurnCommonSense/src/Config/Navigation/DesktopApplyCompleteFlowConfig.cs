/*
 * Desktop apply-complete flow config; it adds nothing to its base.
 */
using Garvovex.Burn.Common.Config.Action;

namespace Garvovex.Burn.Common.Sense.Config.Navigation
{
    public class DesktopApplyCompleteFlowConfig : ApplyCompleteFlowConfig
    {
        public DesktopApplyCompleteFlowConfig()
        {
        }
    }
}
