using Garvovex.Burn.Common.Interfaces.Flows;
using Garvovex.Burn.Common.Sense.Config.Navigation;

namespace Garvovex.Burn.Common.Sense.Interfaces
{
    /// <summary>
    /// The desktop installer's init flow.
    /// </summary>
    public interface IDesktopInitFlow : IInitFlow<DesktopInitFlowConfig, IPrerequisiteFlowHelper>
    {
    }
}
