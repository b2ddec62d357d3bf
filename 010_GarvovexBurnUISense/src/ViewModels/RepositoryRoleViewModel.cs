/*
 * Lets the user choose between a central and a rim repository role. InitializeViewModel creates
 * one command per button and, when a RepositoryRoleUIConfiguration is present, loads the localized
 * button, title and tooltip texts. Pressing either button logs the choice, disables the navigation
 * buttons, records IsCentralRepository on the configuration and raises navigation through the
 * message helper.
 */
using System.ComponentModel.Composition;
using GalaSoft.MvvmLight.Command;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Sense.ViewModels
{
    [Export("RepositoryRoleViewModel")]
    public class RepositoryRoleViewModel : ButtonViewModel
    {
        private readonly INavigationManager _navigationManager;

        public RelayCommand CentralRoleCommand { get; set; }

        public RelayCommand RimRoleCommand { get; set; }

        public RepositoryRoleUIConfiguration Configuration
        {
            get { return _configuration as RepositoryRoleUIConfiguration; }
        }

        public string CentralRoleButtonTitleText
        {
            get { return Get(() => CentralRoleButtonTitleText); }
            set { Set(() => CentralRoleButtonTitleText, value); }
        }

        public string RimRoleButtonTitleText
        {
            get { return Get(() => RimRoleButtonTitleText); }
            set { Set(() => RimRoleButtonTitleText, value); }
        }

        public string CentralRoleButtonContentText
        {
            get { return Get(() => CentralRoleButtonContentText); }
            set { Set(() => CentralRoleButtonContentText, value); }
        }

        public string RimRoleButtonContentText
        {
            get { return Get(() => RimRoleButtonContentText); }
            set { Set(() => RimRoleButtonContentText, value); }
        }

        public string RepositoryTitleText
        {
            get { return Get(() => RepositoryTitleText); }
            set { Set(() => RepositoryTitleText, value); }
        }

        public string RepositoryTooltipHelpText
        {
            get { return Get(() => RepositoryTooltipHelpText); }
            set { Set(() => RepositoryTooltipHelpText, value); }
        }

        [ImportingConstructor]
        public RepositoryRoleViewModel(IFlowTools flowTools, IMessageHelper messageHelper)
            : base(flowTools, messageHelper)
        {
            // The navigation manager is captured once from flowTools at construction and used each
            // time a button is pressed.
            _navigationManager = flowTools.NavigationManager;
        }

        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);

            // The commands are created before the null check, so both buttons have commands even
            // when the configuration has another type. Their can-execute delegates always return
            // true.
            CentralRoleCommand = new RelayCommand(() => ButtonPressed(RepositoryRoleTypeEnum.Central), () => true);
            RimRoleCommand = new RelayCommand(() => ButtonPressed(RepositoryRoleTypeEnum.Rim),() => true);;


            // Configuration is null when the supplied config is not a
            // RepositoryRoleUIConfiguration. In that case the text properties keep whatever values
            // they already had.
            if (Configuration == null)
            {
                return;
            }

            CentralRoleButtonTitleText = ResourceHandler.GetStringResource("REPOSITORY_ROLE_VIEW_CENTRAL_BUTTON_TITLE");
            CentralRoleButtonContentText = ResourceHandler.GetStringResource("REPOSITORY_ROLE_VIEW_CENTRAL_BUTTON_CONTENT");
            RimRoleButtonTitleText = ResourceHandler.GetStringResource("REPOSITORY_ROLE_VIEW_RIM_BUTTON_TITLE");
            RimRoleButtonContentText = ResourceHandler.GetStringResource("REPOSITORY_ROLE_VIEW_RIM_BUTTON_CONTENT");
            RepositoryTitleText = ResourceHandler.GetStringResource("REPOSITORY_ROLE_VIEW_TITLE_TEXT");
            RepositoryTooltipHelpText = ResourceHandler.GetStringResource("REPOSITORY_ROLE_VIEW_TOOLTIP_HELPTEXT");
        }

        /// <summary>
        /// The role is stored as a boolean: Central gives true and Rim gives false. The buttons are
        /// disabled before the choice is recorded, and navigation is then requested with the
        /// BackButton value.
        /// </summary>
        private void ButtonPressed(RepositoryRoleTypeEnum repositoryRoleEnum)
        {
            Logger.AppendToLog($"{repositoryRoleEnum} pressed.");
            _navigationManager.DisableButtons();
            Configuration.IsCentralRepository = repositoryRoleEnum == RepositoryRoleTypeEnum.Central;
            MessageHelper.RaiseNavigateTo(ButtonEnum.BackButton);
        }
    }
}
