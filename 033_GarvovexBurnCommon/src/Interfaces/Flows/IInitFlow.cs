/*
 * Non-generic init flow exposing a settable InitFlowConfig and an Execute step.
 */
using Garvovex.Burn.Common.Config.Action;

namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface IInitFlow : IFlow
    {
        InitFlowConfig InitFlowConfig { get; set; }
        void Execute();
    }
}
