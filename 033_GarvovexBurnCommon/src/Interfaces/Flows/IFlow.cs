/*
 * Base contract for flows: a shared set of flow tools plus a Setup step.
 */
namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface IFlow
    {
        IFlowTools FlowTools { get; }
        void Setup();
    }
}
