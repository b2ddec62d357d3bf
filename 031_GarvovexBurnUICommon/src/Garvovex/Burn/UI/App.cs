/*
 * Declares the WPF application class, adding nothing to Application.
 */
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.UI.Common;
using Garvovex.Burn.UI.Common.Views;
using System.Windows;

namespace Garvovex.Burn.UI
{
    public class App : Application
    {
    }
}
