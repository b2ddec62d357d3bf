/*
 * Connects the new logging database page to its imported view model through DataContext and sets
 * initial keyboard focus once loaded.
 */
namespace Garvovex.Burn.UI.Sense.Views
{
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Garvovex.Burn.UI.Sense.ViewModels;

    /// <summary>
    /// Interaction logic for NewLoggingDbView.xaml
    /// </summary>
    public partial class NewLoggingDbView : Page
    {
        [Import("NewLoggingDbViewModel")]
        public NewLoggingDbViewModel ViewModel
        {
            get { return DataContext as NewLoggingDbViewModel; }
            set { DataContext = value; }
        }

        public NewLoggingDbView()
        {
            InitializeComponent();
            // FocusNavigationDirection.First picks the first focusable element in tab order within
            // the page.
            Loaded += (sender, e) => MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }
    }
}
