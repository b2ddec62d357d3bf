/*
 * Page code-behind pairing the host page with its MEF-imported view model, held as DataContext,
 * and focusing the first control when the page loads.
 */
namespace Garvovex.Burn.UI.Sense.Views
{
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Garvovex.Burn.UI.Sense.ViewModels;
    /// <summary>
    /// Interaction logic for HostView.xaml
    /// </summary>
    public partial class HostView : Page
    {
        [Import("HostViewModel")]
        public HostViewModel ViewModel
        {
            // Null if composition has not run yet.
            get { return DataContext as HostViewModel; }
            set { DataContext = value; }
        }

        public HostView()
        {
            InitializeComponent();
            Loaded +=(sender, e) => MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }
    }
}
