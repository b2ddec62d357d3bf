/*
 * Backs the welcome splash page. Only ProgressText is filled, in the constructor from FlowTools'
 * ResourceHandler, so it is ready before any initialization. InformationText and WelcomeText are
 * not set anywhere in this class.
 */
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    [Export("WelcomeSplashViewModel")]
    public class WelcomeSplashViewModel : ButtonViewModel
    {
        [ImportingConstructor]
        public WelcomeSplashViewModel(IFlowTools flowTools, IMessageHelper messageHelper)
            : base(flowTools, messageHelper)
        {
            var resourceHandler = FlowTools.ResourceHandler;
            ProgressText = resourceHandler.GetStringResource("WELCOME_SPLASH_VIEW_PROGRES_TEXT");
        }

        public string InformationText
        {
            get { return Get(() => InformationText); }
            set { Set(() => InformationText, value); }
        }

        public string ProgressText
        {
            get { return Get(() => ProgressText); }
            set { Set(() => ProgressText, value); }
        }

        public string WelcomeText
        {
            get { return Get(() => WelcomeText); }
            set { Set(() => WelcomeText, value); }
        }
    }
}
