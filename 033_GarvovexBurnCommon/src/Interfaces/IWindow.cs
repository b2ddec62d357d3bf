/*
 * Exposes a WPF Window, its Dispatcher for UI-thread work, and a call to show it.
 */
using System.Windows;
using System.Windows.Threading;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IWindow
    {
        Window This { get; }
        void ShowWindow();
        Dispatcher Dispatcher { get; }
    }
}
