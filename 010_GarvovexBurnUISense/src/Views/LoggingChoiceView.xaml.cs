/*
 * Code-behind for the logging choice page: the imported view model becomes the binding source, and
 * keyboard focus goes to the first focusable control after load.
 */
namespace Garvovex.Burn.UI.Sense.Views
{
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Garvovex.Burn.UI.Sense.ViewModels;

    /// <summary>
    /// Interaction logic for LoggingChoiceView.xaml
    /// </summary>
    public partial class LoggingChoiceView : Page
    {
        /// <summary>
        /// The contract name must match the export of LoggingChoiceViewModel, or composition cannot
        /// satisfy this import.
        /// </summary>
        [Import("LoggingChoiceViewModel")]
        public LoggingChoiceViewModel ViewModel
        {
            get { return DataContext as LoggingChoiceViewModel; }
            set { DataContext = value; }
        }

        public LoggingChoiceView()
        {
            InitializeComponent();
            Loaded += (sender, e) => MoveFocus(new TraversalRequest(FocusNavigationDirection.First));

        }
    }
}
