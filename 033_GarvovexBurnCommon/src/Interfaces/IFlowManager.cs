/*
 * Tracks the current view displayer and takes the InputMessage that comes back from a dialog.
 */
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Messaging;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IFlowManager
    {
        IViewDisplayer CurrentViewDisplayer { get; set; }
        void RetrieveDialogOutput(InputMessage inputMessage);
    }
}
