/*
 * Code-behind for the progress page. When MEF composes it, the export named "ProgressViewModel"
 * becomes the DataContext, and once loaded, keyboard focus moves to the first focusable element
 * inside the page.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Garvovex.Burn.UI.Sense.ViewModels;
using TraversalRequest = System.Windows.Input.TraversalRequest;

namespace Garvovex.Burn.UI.Sense.Views
{
    /// <summary>
    /// Interaction logic for SenseProgressView.xaml
    /// </summary>
    public partial class SenseProgressView
    {
        [Import("ProgressViewModel")]
        public SenseProgressViewModel ViewModel
        {
            // Returns null while the DataContext holds no SenseProgressViewModel.
            get { return this.DataContext as SenseProgressViewModel; }
            set
            {
                this.DataContext = value;
            }
        }

        public SenseProgressView()
        {
            InitializeComponent();

            Loaded += (sender, e) => MoveFocus(new TraversalRequest(System.Windows.Input.FocusNavigationDirection.First));
        }
    }
}
