using Garvovex.Burn.Common.Interfaces.Flows;
using Garvovex.Burn.Common.Sense.Config;
using Garvovex.Burn.Common.Sense.Config.Navigation;

namespace Garvovex.Burn.Common.Sense.Interfaces
{
    /// <summary>
    /// The desktop installer's apply-complete flow.
    /// </summary>
    public interface IDesktopApplyCompleteFlow : IApplyCompleteFlow<DesktopApplyCompleteFlowConfig, DesktopMsiProperties, DesktopInitFlowConfig>
    {
    }
}
