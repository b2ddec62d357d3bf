/*
 * Code-behind for the shared persistence storage page. It takes its view model through a named MEF
 * import stored as the DataContext, and once loaded it moves keyboard focus to its first focusable
 * element.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.UI.Sense.ViewModels;

namespace Garvovex.Burn.UI.Sense.Views
{
    public partial class SharedPersistenceStorageView
    {
        /// <summary>
        /// The getter returns null when the DataContext is not a SharedPersistenceStorageViewModel.
        /// </summary>
        [Import("SharedPersistenceStorageViewModel")]
        public SharedPersistenceStorageViewModel ViewModel
        {
            get
            {
                return DataContext as SharedPersistenceStorageViewModel;
            }
            set
            {
                DataContext = value;
            }
        }

        public SharedPersistenceStorageView()
        {
            InitializeComponent();

            Loaded += (sender, e) =>
            {
                // This runs on Loaded, because only then are the children in the tree and able to
                // receive focus.
                MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            };
        }
    }
}
