/*
 * Code-behind for the splash page, which takes its welcome and information texts in the
 * constructor and hands them to the view model when MEF injects it.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Common.Views
{
    /// <summary>
    /// Interaction logic for WelcomeSplashView.xaml
    /// </summary>
    public partial class WelcomeSplashView : Page
    {
        private readonly string _welcomeText;
        private readonly string _informationText;

        public WelcomeSplashView(string welcomeText, string informationText)
        {
            InitializeComponent();

            // Kept because MEF sets the imported property only after construction, so the view
            // model is not available yet here.
            _welcomeText = welcomeText;
            _informationText = informationText;
        }

        [Import("WelcomeSplashViewModel")]
        public WelcomeSplashViewModel ViewModel
        {
            get { return DataContext as WelcomeSplashViewModel; }
            set
            {
                DataContext = value;
                var vm = DataContext as WelcomeSplashViewModel;
                // A null or different view model type gets no texts.
                if (vm != null)
                {
                    vm.WelcomeText = _welcomeText;
                    vm.InformationText = _informationText;
                }
            }
        }
    }
}
