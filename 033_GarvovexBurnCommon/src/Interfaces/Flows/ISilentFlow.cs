/*
 * A flow that adds only an Execute step to IFlow's tools and Setup.
 */
namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface ISilentFlow : IFlow
    {
        void Execute();
    }
}
