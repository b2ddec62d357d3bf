using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Messaging;

namespace Garvovex.Burn.Common.Managers
{
    /// <summary>
    /// Passes dialog output to whichever view displayer is current; with none set, the message is
    /// dropped.
    /// </summary>
    public class FlowManager : IFlowManager
    {
        #region Properties   

        public IViewDisplayer CurrentViewDisplayer { get; set; }

        #endregion

        #region Methods       

        public void RetrieveDialogOutput(InputMessage inputMessage)
        {
            if (CurrentViewDisplayer != null)
                CurrentViewDisplayer.InputMessage = inputMessage;
        }
        #endregion
    }
}
