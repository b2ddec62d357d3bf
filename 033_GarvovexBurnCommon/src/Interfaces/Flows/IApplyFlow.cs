/*
 * An apply-phase flow that adds a read-only ApplyFlowConfig and an Execute step to IFlow.
 */
using Garvovex.Burn.Common.Config.Action;

namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface IApplyFlow : IFlow
    {
        ApplyFlowConfig FlowConfig { get; }
        void Execute();
    }
}
