/*
 * Code-behind for the storage mode page. It receives its view model through a named MEF import
 * stored as the DataContext, and moves focus to its first focusable element once loaded.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.UI.Sense.ViewModels;

namespace Garvovex.Burn.UI.Sense.Views
{
    public partial class StorageModeView
    {
        /// <summary>
        /// The setter assigns the DataContext; the getter returns null for any other DataContext
        /// type.
        /// </summary>
        [Import("StorageModeViewModel")]
        public StorageModeViewModel ViewModel
        {
            get
            {
                return DataContext as StorageModeViewModel;
            }
            set
            {
                DataContext = value;
            }
        }

        public StorageModeView()
        {
            InitializeComponent();

            Loaded += (sender, e) =>
            {
                // Focus goes to the first focusable child in traversal order.
                MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            };
        }
    }
}
