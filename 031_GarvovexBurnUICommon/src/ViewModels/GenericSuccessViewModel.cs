/*
 * View model for a success summary page, exported to the composition container under a string
 * contract name. After the base class takes the configuration, it sets the page to show a restart
 * notice and result only when the configuration says a restart is required; otherwise the result
 * is plain success. The second information line is always made visible.
 */
using System.ComponentModel.Composition;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Localization;
using static Garvovex.Burn.Common.Enums.ResultEnum;
using static System.Windows.Visibility;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    [Export("GenericSuccessViewModel")]
    public class GenericSuccessViewModel : GeneralInformationViewModel
    {
        /// <summary>
        /// Null when the configuration given to InitializeViewModel is not a
        /// GenericInstallSummaryUIConfiguration, so that method needs that type or it throws on the
        /// first access.
        /// </summary>
        public GenericInstallSummaryUIConfiguration Configuration => _configuration as GenericInstallSummaryUIConfiguration;

        #region Properties

        public string RestartRequiredText
        {
            get { return Get(() => this.RestartRequiredText); }
            set { Set(() => this.RestartRequiredText, value); }
        }
        public System.Windows.Visibility RestartRequiredVisibility
        {
            get { return Get(() => this.RestartRequiredVisibility); }
            set { Set(() => this.RestartRequiredVisibility, value); }
        }

        public ResultEnum Result
        {
            get { return Get(() => this.Result); }
            set { Set(() => this.Result, value); }
        }

        ResultEnum AggregateCertificateDeletionResult { get; set; }
        ResultEnum AggregateDataFileDeletionResult { get; set; }
        #endregion

        [ImportingConstructor]
        public GenericSuccessViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
        }

        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);

            this.RestartRequiredText = ResourceHandler.GetStringResource("RESTART_REQUIRED_TEXT");
            // Collapsed rather than Hidden, so the restart text gives up its layout space when no
            // restart is needed.
            this.RestartRequiredVisibility = (Configuration.RequiresRestart ? Visible : System.Windows.Visibility.Collapsed);

            this.Information2Visibility = Visible;
            // Mirrors the visibility choice: RequiresRestart true gives RestartRequired with a
            // visible notice, false gives Success with the notice collapsed.
            this.Result = Configuration.RequiresRestart ? RestartRequired : Success;
        }
    }
}
