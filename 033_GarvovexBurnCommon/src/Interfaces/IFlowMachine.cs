/*
 * Starts a run driven by a navigation flow and finishes it.
 */
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IFlowMachine
    {
        void Start(INavigationFlow navigationFlow);
        void Finish();
    }
}
