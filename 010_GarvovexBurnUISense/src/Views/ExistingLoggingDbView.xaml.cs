/*
 * Binds the existing logging database page to a composed view model and, once loaded, focuses its
 * first control.
 */
namespace Garvovex.Burn.UI.Sense.Views
{
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Garvovex.Burn.UI.Sense.ViewModels;

    /// <summary>
    /// Interaction logic for ExistingLoggingDbView.xaml
    /// </summary>
    public partial class ExistingLoggingDbView : Page
    {
        [Import("ExistingLoggingDbViewModel")]
        public ExistingLoggingDbViewModel ViewModel
        {
            get { return DataContext as ExistingLoggingDbViewModel; }
            // Assigning DataContext is what lets the XAML bindings reach the injected model; there
            // is no separate backing field.
            set { DataContext = value; }
        }

        public ExistingLoggingDbView()
        {
            InitializeComponent();
            Loaded += (sender, e) => MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }
    }
}
