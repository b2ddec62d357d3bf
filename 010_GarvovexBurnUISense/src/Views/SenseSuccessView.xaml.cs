/*
 * Code-behind for the success page. The view model exported as "SenseSuccessViewModel" is imported
 * into the DataContext, and once loaded, the page makes itself a focus scope with itself as the
 * focused element.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.UI.Sense.ViewModels;

namespace Garvovex.Burn.UI.Sense.Views
{
    /// <summary>
    /// Interaction logic for SenseSuccessView.xaml
    /// </summary>
    public partial class SenseSuccessView : Page
    {
        [Import("SenseSuccessViewModel")]
        public SenseSuccessViewModel ViewModel
        {
            get { return this.DataContext as SenseSuccessViewModel; }
            set
            {
                this.DataContext = value;
            }
        }

        public SenseSuccessView()
        {
            InitializeComponent();

            Loaded += (sender, e) =>
            {
                // The page becomes its own focus scope first, so GetFocusScope returns the page
                // and the focused element is recorded on it instead of an outer scope.
                FocusManager.SetIsFocusScope(this, true);
                var scope = FocusManager.GetFocusScope(this);
                FocusManager.SetFocusedElement(scope, this);
            };
        }
    }
}
