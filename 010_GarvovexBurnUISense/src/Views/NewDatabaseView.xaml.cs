/*
 * Code-behind for the new-database page, wiring its MEF-supplied view model in as DataContext and
 * focusing the first control on load.
 */
namespace Garvovex.Burn.UI.Sense.Views
{
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Garvovex.Burn.UI.Sense.ViewModels;

    /// <summary>
    /// Interaction logic for NewDatabaseView.xaml
    /// </summary>
    public partial class NewDatabaseView : Page
    {
        [Import("NewDatabaseViewModel")]
        public NewDatabaseViewModel ViewModel
        {
            // Returns null when DataContext is unset or of another type, so callers before
            // composition must check.
            get { return DataContext as NewDatabaseViewModel; }
            set { DataContext = value; }
        }

        public NewDatabaseView()
        {
            InitializeComponent();
            Loaded += (sender, e) => MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }
    }
}
