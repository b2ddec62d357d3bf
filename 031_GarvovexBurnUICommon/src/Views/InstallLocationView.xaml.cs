using Garvovex.Burn.UI.Common.ViewModels;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Garvovex.Burn.UI.Common.Views
{
    /// <summary>
    /// Interaction logic for InstallLocationView.xaml
    /// </summary>
    public partial class InstallLocationView : Page
    {
        [Import("InstallLocationViewModel")]
        public InstallLocationViewModel ViewModel
        {
            get
            {
                return DataContext as InstallLocationViewModel;
            }
            set
            {
                DataContext = value;
            }
        }

        public InstallLocationView()
        {
            InitializeComponent();

            Loaded += (sender, e) =>
            {
                //Needed for enter to trigger next command when focus is on the textbox to the left.
                FocusManager.SetIsFocusScope(this, true);
                // With the page now its own focus scope, the scope returned is the page itself,
                // and it becomes the focused element before moving to the first control.
                DependencyObject scope = FocusManager.GetFocusScope(this);
                FocusManager.SetFocusedElement(scope, this);
                MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            };
        }
    }
}
