/*
 * Prepares the success screen from a SenseSuccessUiConfig: InitializeViewModel copies summary
 * texts and visibility flags from Config, derives the restart notice, decides whether the summary
 * button shows, and sets Result to Success or SuccessWithWarning from HasWarnings and the restart
 * flag. The summary button's command sends a Summary navigation request through the message
 * helper, and the StartQmc setter writes the user's choice back into Config.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Garvovex.Burn.Common.EventArg;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Sense.UiConfig;
using Garvovex.Burn.UI.Common.ViewModels;
using Garvovex.Burn.UI.Common.Views;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Sense.Entities;

namespace Garvovex.Burn.UI.Sense.ViewModels
{
    [Export("SenseSuccessViewModel")]
    public class SenseSuccessViewModel : ButtonViewModel
    {
        private readonly INavigationManager _navigationManager;

        /// <summary>
        /// Created only in InitializeViewModel, so it is null until then; its can-execute check
        /// always returns true.
        /// </summary>
        public RelayCommand InstallationSummaryCommand { get; set; }

        public SenseSuccessUiConfig Config
        {
            get { return _configuration as SenseSuccessUiConfig; }
        }

        public string SummaryButtonText
        {
            get { return Get(() => SummaryButtonText); }
            set { Set(() => SummaryButtonText, value); }
        }

        public string Information
        {
            get { return Get(() => Information); }
            set { Set(() => Information, value); }
        }

        /// <summary>
        /// Config is written before the bound value, so Config must be available whenever this is
        /// set.
        /// </summary>
        public bool StartQmc
        {
            get { return Get(() => StartQmc); }
            set { Config.StartQmc = value; Set(() => StartQmc, value); }
        }

        public string StartQmcText
        {
            get { return Get(() => StartQmcText); }
            set { Set(() => StartQmcText, value); }
        }

        public bool StartQmcIsVisible
        {
            get { return Get(() => StartQmcIsVisible); }
            set { Set(() => StartQmcIsVisible, value); }
        }

        public ResultEnum Result
        {
            get { return Get(() => Result); }
            set { Set(() => Result, value); }
        }

        public bool SummaryButtonIsVisible
        {
            get { return Get(() => SummaryButtonIsVisible); }
            set { Set(() => SummaryButtonIsVisible, value); }
        }

        public string RestartRequiredText
        {
            get { return Get(() => RestartRequiredText); }
            set { Set(() => RestartRequiredText, value); }
        }

        public Visibility RestartRequiredVisibility
        {
            get { return Get(() => RestartRequiredVisibility); }
            set { Set(() => RestartRequiredVisibility, value); }
        }


        [ImportingConstructor]
        public SenseSuccessViewModel(IFlowTools flowTools)
            : base(flowTools, flowTools.MessageHelper)
        {
            _navigationManager = flowTools.NavigationManager;
        }

        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);
            SummaryButtonText = Config.SummaryTexts.Title;
            Information = Config.SummaryTexts.Information;


            InstallationSummaryCommand = new RelayCommand(() => ButtonPressed(ButtonEnum.Summary), () => true);

            StartQmcIsVisible = Config.StartQmcIsVisible;
            StartQmcText = ResourceHandler.GetStringResource("GENERAL_INFORMATION_VIEW_START_QMC_TEXT");
            RestartRequiredText = ResourceHandler.GetStringResource("RESTART_REQUIRED_TEXT");

            RestartRequiredVisibility = Config.ProgressResults.RequiresRestart
                ? Visibility.Visible
                : Visibility.Collapsed;

            // Shown when there is at least one service entry or the UninstallCleanup flag is set;
            // Any() throws ArgumentNullException if ServiceInformation is null.
            SummaryButtonIsVisible = Config.ProgressResults.ServiceInformation.Any()
                                     || Config.ProgressResults.UninstallCleanup;


            var hasWarnings = HasWarnings();

            if (hasWarnings)
            {
                // The warnings resource is used as a format string whose first placeholder
                // receives the summary information text.
                Information = string.Format(ResourceHandler.GetStringResource("SUMMARY_VIEW_WARNINGS_TEXT"), Information);
            }

            // A required restart alone yields SuccessWithWarning, e.g. RequiresRestart true with
            // no MSI errors and no cleanup problems.
            if (hasWarnings || Config.ProgressResults.RequiresRestart)
            {
                Result = ResultEnum.SuccessWithWarning;
            }
            else
            {
                Result = ResultEnum.Success;
            }
        }

        /// <summary>
        /// Checks in order: any service with a non-empty MsiError is a warning; without
        /// UninstallCleanup nothing else is checked; with it, a missing certificate result or
        /// directory summary, any certificate error message, or any directory or file deletion
        /// error count above zero is a warning.
        /// </summary>
        private bool HasWarnings()
        {
            var hasWarnings = Config.ProgressResults.ServiceInformation.Any(s => !string.IsNullOrEmpty(s.MsiError));

            if (hasWarnings)
                return true;

            if (!Config.ProgressResults.UninstallCleanup)
                return false;

            if (Config.ProgressResults.DeleteCertificateResult == null)
                return true;

            if (Config.ProgressResults.DeleteCertificateResult.Any(r => !string.IsNullOrEmpty(r.ErrorMessage)))
                return true;


            if (Config.ProgressResults.DirectoryTreeDeletionSummary == null)
                return true;

            if (Config.ProgressResults.DirectoryTreeDeletionSummary.DirectoryDeletionErrorCount > 0)
                return true;

            if (Config.ProgressResults.DirectoryTreeDeletionSummary.FileDeletionErrorCount > 0)
                return true;

            // Example: UninstallCleanup true, an empty certificate result list and a summary with
            // both error counts at 0 reach this line and yield false.
            return false;
        }


        private void ButtonPressed(ButtonEnum buttonEnum)
        {
            Logger.AppendToLog($"{buttonEnum} pressed.");
            // Buttons are disabled before the navigation request is raised, so they are already
            // off when RaiseNavigateTo's handlers run.
            _navigationManager.DisableButtons();
            FlowTools.MessageHelper.RaiseNavigateTo(buttonEnum);
        }
    }
}
