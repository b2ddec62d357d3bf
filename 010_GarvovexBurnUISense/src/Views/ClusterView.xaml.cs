/*
 * WPF page code-behind: MEF injects the cluster view model through the property below, which
 * stores it as the data context that the XAML bindings read, and loading puts keyboard focus on
 * the first control.
 */
namespace Garvovex.Burn.UI.Sense.Views
{
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Garvovex.Burn.UI.Sense.ViewModels;

    /// <summary>
    /// Interaction logic for ClusterView.xaml
    /// </summary>
    public partial class ClusterView : Page
    {
        [Import("ClusterViewModel")]
        public ClusterViewModel ClusterViewModel
        {
            // Null before injection.
            get { return DataContext as ClusterViewModel; }
            set { DataContext = value; }
        }

        public ClusterView()
        {
            InitializeComponent();
            Loaded += (sender, e) => MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }
    }
}
