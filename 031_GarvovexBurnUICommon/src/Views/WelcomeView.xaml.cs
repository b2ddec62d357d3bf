/*
 * Code-behind for the welcome page; MEF injects its view model as DataContext.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.UI.Common.ViewModels;
using Garvovex.Burn.UI.Common.Properties;

namespace Garvovex.Burn.UI.Common.Views
{
    /// <summary>
    /// Interaction logic for WelcomeView.xaml
    /// </summary>
    public partial class WelcomeView : Page
    {
        [Import("WelcomeViewModel")]
        public WelcomeViewModel ViewModel
        {
            get { return DataContext as WelcomeViewModel; }
            set { DataContext = value; }
        }

        public WelcomeView()
        {
            InitializeComponent();
            // On load, focus moves to the first focusable element in tab order within the page.
            Loaded += (sender, e) => MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }
    }
}
