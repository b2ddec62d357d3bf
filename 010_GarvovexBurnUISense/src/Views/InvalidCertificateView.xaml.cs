/*
 * Page code-behind that takes its view model from MEF into DataContext; unlike the sibling pages,
 * loading focuses the page itself instead of its first control.
 */
namespace Garvovex.Burn.UI.Sense.Views
{
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Garvovex.Burn.UI.Sense.ViewModels;

    /// <summary>
    /// Interaction logic for InvalidCertificateView.xaml
    /// </summary>
    public partial class InvalidCertificateView : Page
    {
        [Import("InvalidCertificateViewModel")]
        public InvalidCertificateViewModel ViewModel
        {
            get { return DataContext as InvalidCertificateViewModel; }
            set { DataContext = value; }
        }

        public InvalidCertificateView()
        {
            InitializeComponent();
            Loaded += (sender, e) =>
            {
                // Marking the page a focus scope lets the next line record the page itself as that
                // scope's focused element.
                FocusManager.SetIsFocusScope(this, true);
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(this), this);
            };
        }
    }
}
