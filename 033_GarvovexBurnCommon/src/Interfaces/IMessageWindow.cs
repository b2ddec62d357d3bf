/*
 * Shows a message window configured by a MessageWindowArgs object.
 */
using Garvovex.Burn.Common.Args;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IMessageWindow
    {
        void ShowWindow(MessageWindowArgs messageWindowArgs);
    }
}
