/*
 * Code-behind for the success page: MEF injects the view model into DataContext, and once loaded
 * the page makes itself a focus scope and takes keyboard focus.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Common.Views
{
    /// <summary>
    /// Interaction logic for SuccessView.xaml
    /// </summary>
    public partial class SuccessView : Page
    {
        [Import("GenericSuccessViewModel")]
        public SuccessViewModel ViewModel
        {
            get { return DataContext as SuccessViewModel; }
            set { DataContext = value; }
        }

        public SuccessView()
        {
            InitializeComponent();
            Loaded += (sender, e) =>
            {
                // Focus goes to the page itself, not a child control, once it is part of the
                // visual tree.
                FocusManager.SetIsFocusScope(this, true);
                var scope = FocusManager.GetFocusScope(this);
                FocusManager.SetFocusedElement(scope, this);
            };
        }
    }
}
