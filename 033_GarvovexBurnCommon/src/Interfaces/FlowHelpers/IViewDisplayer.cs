/*
 * Holds an input message and shows a view when Navigate is called.
 */
using Garvovex.Burn.Common.Messaging;

namespace Garvovex.Burn.Common.Interfaces.FlowHelpers
{
    public interface IViewDisplayer
    {
        InputMessage InputMessage { get; set; }
        void Navigate();
    }
}
