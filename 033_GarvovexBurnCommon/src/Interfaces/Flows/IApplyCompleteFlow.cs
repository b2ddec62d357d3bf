/*
 * Describes a flow run after apply, exposing its config, MSI properties and init settings, with
 * separate Setup and Execute steps.
 */
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;

namespace Garvovex.Burn.Common.Interfaces.Flows
{
    /// <summary>
    /// T1 can be covariant because it appears only in the get-only FlowConfig.
    /// </summary>
    public interface IApplyCompleteFlow<out T1, T2, T3>
        where T1 : ApplyCompleteFlowConfig
        where T2 : CommonMsiProperties
        where T3 : InitFlowConfig
    {
        T1 FlowConfig { get; }
        T2 MsiProperties { get; set; }
        T3 InitFlowConfig { get; set; }
        void Setup();
        void Execute();
    }
}
