/*
 * Backs the generic success page from a SuccessUiConfig<ProgressResults>. It sets the summary
 * text, the restart notice and the overall Result from the progress results. When service
 * information is present, each ServiceEntity becomes a ServiceStartupResultViewModel, initialized
 * with the same config. These are added to the bound collection in order of their localized state
 * text.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Mappers;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    [Export("GenericSuccessViewModel")]
    public class SuccessViewModel : ButtonViewModel
    {
        /// <summary>
        /// Null when the configuration is of another type; InitializeViewModel would then throw at
        /// its first use of Config.
        /// </summary>
        public SuccessUiConfig<ProgressResults> Config
        {
            get { return _configuration as SuccessUiConfig<ProgressResults>; }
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

        public ResultEnum Result
        {
            get { return Get(() => Result); }
            set { Set(() => Result, value); }
        }

        public ObservableCollection<ServiceStartupResultViewModel> ServiceStartupResultViewModels
        {
            get { return Get(() => ServiceStartupResultViewModels); }
            set { Set(() => ServiceStartupResultViewModels, value); }
        }

        public string Information
        {
            get { return Get(() => Information); }
            set { Set(() => Information, value); }
        }

        private ResultEnum AggregateCertificateDeletionResult { get; set; }
        private ResultEnum AggregateDataFileDeletionResult { get; set; }

        [ImportingConstructor]
        public SuccessViewModel(IFlowTools flowTools)
            : base(flowTools, flowTools.MessageHelper)
        {
        }

        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);

            Information = Config.SummaryTexts.Information;

            RestartRequiredText = ResourceHandler.GetStringResource("RESTART_REQUIRED_TEXT");
            RestartRequiredVisibility = Config.ProgressResults.RequiresRestart ? Visibility.Visible : Visibility.Collapsed;
            // For example, RequiresRestart true gives CompleteRestartRequired and a visible
            // restart notice; false gives Complete and a collapsed notice.
            Result = Config.ProgressResults.RequiresRestart ? ResultEnum.CompleteRestartRequired : ResultEnum.Complete;

            // Without service information the method stops here and leaves the collection as it
            // was, which is null if it was never set.
            if (Config.ProgressResults.ServiceInformation == null)
            {
                return;
            }

            // Select is lazy, so the child view models are created and initialized only when the
            // foreach below runs the OrderBy.
            var serviceViewModels = Config.ProgressResults.ServiceInformation.Select(CreateServiceStartupResultViewModel);

            if (ServiceStartupResultViewModels == null)
            {
                ServiceStartupResultViewModels = new ObservableCollection<ServiceStartupResultViewModel>();
            }

            // Sorts by the localized state string, so the order depends on the resource texts.
            // OrderBy is stable, so services with the same state keep their source order.
            foreach (var serviceViewModel in serviceViewModels.OrderBy(s => s.ServiceState))
            {
                // Adds to the collection, created above when missing; running this
                // twice would list every service twice.
                ServiceStartupResultViewModels.Add(serviceViewModel);
            }
        }

        /// <summary>
        /// A service counts as started when MsiError is null or empty. Any non-empty MsiError gives
        /// the failure state, description and visibility, and also shows the error tip. The two
        /// running and not-running visibilities are always opposite.
        /// </summary>
        private ServiceStartupResultViewModel CreateServiceStartupResultViewModel(ServiceEntity serviceEntity)
        {
            var serviceName = MsiServiceEnumToStringEnumMapper.Map(serviceEntity.Service, ResourceHandler);
            var serviceStarted = string.IsNullOrEmpty(serviceEntity.MsiError);
            var serviceState = serviceStarted ? ResourceHandler.GetStringResource("SERVICE_START_SUCCEEDED") : ResourceHandler.GetStringResource("SERVICE_START_FAILED");
            var serviceStateRunningVisibility = serviceStarted ? Visibility.Visible : Visibility.Collapsed;
            var stateStateNotRunningVisibility = serviceStarted ? Visibility.Collapsed : Visibility.Visible;
            var serviceStateTooltipInformation = !string.IsNullOrEmpty(serviceEntity.MsiError)
                ? ResourceHandler.GetStringResource("SUCCESS_VIEW_SERVICE_STARTUP_ERROR_TIPS")
                : string.Empty;
            var serviceStateTooltipVisibility = !string.IsNullOrEmpty(serviceEntity.MsiError)
                ? Visibility.Visible
                : Visibility.Collapsed;
            var serviceStateDescription = serviceStarted
                ? ResourceHandler.GetStringResource("SERVICE_STATUS_SUCCESS")
                : ResourceHandler.GetStringResource("SERVICE_STATUS_ERROR_GENERAL");
            var serviceLogFolder = serviceEntity.LogFolder;

            // The initializer sets ServiceLogFolder before InitializeViewModel runs, which the
            // child needs to check the folder. It also passes this page's ResourceHandler, so the
            // child resolves its tooltips from the same resources.
            var model = new ServiceStartupResultViewModel(FlowTools)
            {
                ServiceName = serviceName,
                ResourceHandler = ResourceHandler,
                ServiceState = serviceState,
                ServiceStateRunningVisibility = serviceStateRunningVisibility,
                ServiceStateNotRunningVisibility = stateStateNotRunningVisibility,
                ServiceStateTooltipInformation = serviceStateTooltipInformation,
                ServiceStateToolTipVisibility = serviceStateTooltipVisibility,
                ServiceStateDescription = serviceStateDescription,
                ServiceLogFolder = serviceLogFolder
            };

            model.InitializeViewModel(Config);

            return model;
        }
    }
}
