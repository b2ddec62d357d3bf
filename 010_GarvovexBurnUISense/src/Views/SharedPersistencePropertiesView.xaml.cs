/*
 * Code-behind for the shared persistence properties page. It gets its view model through a named
 * MEF import stored as the DataContext and moves focus to the first element once loaded. Its two
 * checkbox handlers keep the database host name field in step with the local database option:
 * checking it disables the text box and stashes the current host name, and unchecking it
 * re-enables the box and restores the stashed name. Both handlers do nothing unless a view model
 * is present and the local database option is visible.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.UI.Common.Logic;
using Garvovex.Burn.UI.Common.Pony;
using Garvovex.Burn.UI.Sense.ViewModels;

namespace Garvovex.Burn.UI.Sense.Views
{
    public partial class SharedPersistencePropertiesView
    {
        /// <summary>
        /// The getter returns null when the DataContext is of another type, which the checkbox
        /// handlers test for.
        /// </summary>
        [Import("SharedPersistencePropertiesViewModel")]
        public SharedPersistencePropertiesViewModel ViewModel
        {
            get
            {
                return DataContext as SharedPersistencePropertiesViewModel;
            }
            set
            {
                DataContext = value;
            }
        }

        public SharedPersistencePropertiesView()
        {
            InitializeComponent();

            Loaded += (sender, e) =>
            {
                MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            };
        }

        private void InstallLocalDbCheckBox_OnChecked(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // When the local database option is hidden, toggling the box leaves the host name
                // and text box untouched.
                if (ViewModel.InstallLocalDbVisibility == Visibility.Visible)
                {
                    ViewModel.DatabaseHostNameTextBoxEnabled = false;
                    // The typed host name is set aside here, so that unchecking can bring it back
                    // through UnstashHostname.
                    ViewModel.StashHostname();
                }
            }
        }

        private void InstallLocalDbCheckBox_OnUnchecked(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                if (ViewModel.InstallLocalDbVisibility == Visibility.Visible)
                {
                    ViewModel.DatabaseHostNameTextBoxEnabled = true;
                    // This is the reverse of the checked handler: the box is re-enabled and the
                    // host name saved earlier is put back.
                    ViewModel.UnstashHostname();
                }
            }
        }
    }
}
