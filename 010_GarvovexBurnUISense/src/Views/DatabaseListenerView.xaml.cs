/*
 * Page code-behind whose view model, imported by contract name, becomes the DataContext for the
 * XAML bindings.
 */
namespace Garvovex.Burn.UI.Sense.Views
{
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Garvovex.Burn.UI.Sense.ViewModels;
    /// <summary>
    /// Interaction logic for DatabaseListenerView.xaml
    /// </summary>
    public partial class DatabaseListenerView : Page
    {
        [Import("DatabaseListenerViewModel")]
        public DatabaseListenerViewModel ViewModel
        {
            // The as cast yields null before import or when DataContext holds another type.
            get { return DataContext as DatabaseListenerViewModel; }
            set { DataContext = value; }
        }

        public DatabaseListenerView()
        {
            InitializeComponent();
            // Loaded fires once the page is in the visual tree, so focus can move to its first
            // focusable element.
            Loaded += (sender, e) => MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }
    }
}
