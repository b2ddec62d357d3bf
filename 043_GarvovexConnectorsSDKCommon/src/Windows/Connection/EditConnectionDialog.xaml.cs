using System.Windows;

namespace Garvovex.Connectors.SDK.Common.Windows.Connection
{
    public partial class EditConnectionDialog : Window
    {
        public EditConnectionDialog(ConnectionDialogViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        private void OnSave(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window, and ShowDialog returns true.
            DialogResult = true;
        }
    }
}
