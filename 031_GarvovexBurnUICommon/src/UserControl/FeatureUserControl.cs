/*
 * Code-behind for a user control; its constructor only loads the markup-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Garvovex.Burn.UI.Common.UserControl
{
    /// <summary>
    /// Interaction logic for FeatureUserControl.xaml
    /// </summary>
    public partial class FeatureUserControl : System.Windows.Controls.UserControl
    {
        public FeatureUserControl()
        {
            InitializeComponent();
        }
    }
}
