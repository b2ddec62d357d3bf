/*
 * MEF-exported helper that shows a MessageWindow with a title and a message, together with the
 * bootstrapper's product image.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Interfaces;
using System.ComponentModel.Composition;

namespace Garvovex.Burn.UI.Common.Logic
{
    [Export(typeof(IMessageWindowHelper))]
    public class MessageWindowHelper : IMessageWindowHelper
    {
        private readonly IFlowTools _flowTools;

        /// <summary>
        /// MEF calls this constructor and supplies the flow tools.
        /// </summary>
        [ImportingConstructor]
        public MessageWindowHelper(IFlowTools flowTools)
        {
            this._flowTools = flowTools;
        }

        public void ShowDialog(string title, string message)
        {
            MessageWindow confirmationWindow = new MessageWindow();
            // The title fills both of the first two text arguments, and the product image is read
            // from the bootstrapper application at the time of the call.
            MessageWindowArgs messageWindowArgs = new MessageWindowArgs(_flowTools, title, title, message, false, "")
            {
                ProductImage = _flowTools.BootstrapperApp.ProductImage
            };
            confirmationWindow.ShowWindow(messageWindowArgs);
        }
    }
}
