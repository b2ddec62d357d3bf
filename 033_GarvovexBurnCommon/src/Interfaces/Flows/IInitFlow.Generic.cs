/*
 * Generic init flow whose config and prerequisite helper types are chosen by the implementer,
 * constrained to InitFlowConfig and IPrerequisiteFlowHelper.
 */
using Garvovex.Burn.Common.Config.Action;

namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface IInitFlow<T1, T3> : IFlow
        where T1 : InitFlowConfig
        where T3 : IPrerequisiteFlowHelper
    {
        T1 FlowConfig { get; set; }
        void Execute();
        T3 PrerequisiteFlowHelper { get; }
    }
}
