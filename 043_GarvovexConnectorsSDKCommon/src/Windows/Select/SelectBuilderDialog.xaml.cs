using System.Collections.Generic;
using System.Windows;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Windows.Models;

namespace Garvovex.Connectors.SDK.Common.Windows.Select
{
    /// <summary>The select dialog: the script is edited as text and returned on OK.</summary>
    public partial class SelectBuilderDialog : Window
    {
        public SelectBuilderDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set by the edit handler before the dialog is shown.
        /// </summary>
        public IEditorController Controller { get; set; }
        public IConnectionProperties Properties { get; set; }
        public List<PropertyModel> SelectProperties { get; set; }

        public string Script
        {
            // Reads the box directly, so after ShowDialog returns it holds the edited text.
            get { return ScriptBox.Text; }
            set { ScriptBox.Text = value; }
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            // Closes the dialog with ShowDialog returning true.
            DialogResult = true;
        }
    }
}
