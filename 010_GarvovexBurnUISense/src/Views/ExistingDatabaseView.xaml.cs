/*
 * Code-behind for the existing-database page: the imported view model is kept only in DataContext,
 * so the bindings and this property share one instance.
 */
namespace Garvovex.Burn.UI.Sense.Views
{
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Garvovex.Burn.UI.Sense.ViewModels;

    /// <summary>
    /// Interaction logic for ExistingDatabaseView
    /// </summary>
    public partial class ExistingDatabaseView : Page
    {
        [Import("ExistingDatabaseViewModel")]
        public ExistingDatabaseViewModel ViewModel
        {
            get { return DataContext as ExistingDatabaseViewModel; }
            set { DataContext = value; }
        }

        public ExistingDatabaseView()
        {
            InitializeComponent();
            // Focus moves on Loaded, not in the constructor, because the controls must be in the
            // tree first; it runs again on each load.
            Loaded += (sender, e) => MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }
    }
}
