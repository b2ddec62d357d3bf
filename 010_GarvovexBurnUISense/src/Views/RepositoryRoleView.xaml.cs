/*
 * Code-behind for the repository role page. It receives its view model through a named MEF import
 * stored as the DataContext, and moves keyboard focus to its first focusable element once loaded.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.UI.Sense.ViewModels;

namespace Garvovex.Burn.UI.Sense.Views
{
    public partial class RepositoryRoleView
    {
        /// <summary>
        /// The getter returns null when the DataContext is not a RepositoryRoleViewModel.
        /// </summary>
        [Import("RepositoryRoleViewModel")]
        public RepositoryRoleViewModel ViewModel
        {
            get
            {
                return DataContext as RepositoryRoleViewModel;
            }
            set
            {
                DataContext = value;
            }
        }

        public RepositoryRoleView()
        {
            InitializeComponent();

            Loaded += (sender, e) =>
            {
                // This runs on Loaded because the child elements only take part in focus traversal
                // once they are in the visual tree.
                MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            };
        }
    }
}
