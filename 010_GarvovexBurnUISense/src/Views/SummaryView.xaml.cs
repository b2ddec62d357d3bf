/*
 * Code-behind for the summary page. The "SummaryViewModel" export becomes the DataContext, and
 * once loaded, the page makes itself its own focus scope and that scope's focused element, as the
 * success page does.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using Garvovex.Burn.UI.Sense.ViewModels;

namespace Garvovex.Burn.UI.Sense.Views
{
    public partial class SummaryView
    {
        [Import("SummaryViewModel")]
        public SummaryViewModel ViewModel
        {
            // Null while the DataContext holds no SummaryViewModel.
            get { return DataContext as SummaryViewModel; }
            set { DataContext = value; }
        }

        public SummaryView()
        {
            InitializeComponent();
            Loaded += (sender, e) =>
            {
                FocusManager.SetIsFocusScope(this, true);
                var scope = FocusManager.GetFocusScope(this);
                FocusManager.SetFocusedElement(scope, this);
            };
        }
    }
}
