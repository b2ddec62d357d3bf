/*
 * Code-behind for the service authentication page. MEF injects its view model, which is stored
 * only as DataContext. Once the page has loaded, keyboard focus moves to its first focusable
 * element so the user can type without clicking.
 */
using Garvovex.Burn.UI.Common.ViewModels;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Garvovex.Burn.UI.Common.Views
{
    /// <summary>
    /// Interaction logic for ServiceAuthenticationView.xaml
    /// </summary>
    public partial class ServiceAuthenticationView : Page
    {
        [Import("ServiceAuthenticationViewModel")]
        public ServiceAuthenticationViewModel ViewModel
        {
            get
            {
                return DataContext as ServiceAuthenticationViewModel;
            }
            set
            {
                DataContext = value;
            }
        }

        public ServiceAuthenticationView()
        {
            InitializeComponent();

            Loaded += (sender, e) => MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }
    }
}
