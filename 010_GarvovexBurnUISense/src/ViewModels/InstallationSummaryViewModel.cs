/*
 * Builds the installation summary page. InitializeViewModel reads an InstallSummaryUIConfiguration
 * and turns its service start results into child view models held in observable collections for
 * binding. When remove-everything was requested, it does the same for the certificate and
 * data-file deletion outcomes. Service rows are built one per ServiceEntity and sorted by their
 * localized state text. Each deletion outcome is first reduced to a ResultEnum kept in a private
 * property, then turned into one RemoveEverythingResultViewModel, with the certificate row first.
 * Visibility properties decide which sections the view shows.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Mappers;
using Garvovex.Burn.Common.Sense.ConfigDepricated;
using Garvovex.Burn.Common.Sense.Entities;
using Garvovex.Burn.UI.Common.ViewModels;
using Garvovex.Burn.UI.Common.ViewModels.ItemControl;

namespace Garvovex.Burn.UI.Sense.ViewModels
{
    [Export("InstallationSummaryViewModel")]
    public class InstallationSummaryViewModel : GeneralInformationViewModel
    {
        /// <summary>
        /// Casts with "as", so this returns null when the base _configuration is not an
        /// InstallSummaryUIConfiguration. InitializeViewModel reads it without a check, so that
        /// method expects this type.
        /// </summary>
        public InstallSummaryUIConfiguration Configuration
        {
            get { return _configuration as InstallSummaryUIConfiguration; }
        }

        public ObservableCollection<ServiceStartupResultViewModel> ServiceStartupResultViewModels
        {
            get { return Get(() => ServiceStartupResultViewModels); }
            set { Set(() => ServiceStartupResultViewModels, value); }
        }

        public ObservableCollection<RemoveEverythingResultViewModel> RemoveEverythingResultViewModels
        {
            get { return Get(() => RemoveEverythingResultViewModels); }
            set { Set(() => RemoveEverythingResultViewModels, value); }
        }

        public Visibility ServiceStartupInformationVisibility
        {
            get { return Get(() => ServiceStartupInformationVisibility); }
            set { Set(() => ServiceStartupInformationVisibility, value); }
        }

        [ImportingConstructor]
        public InstallationSummaryViewModel(IFlowTools flowTools, IMessageHelper messageHelper)
            : base(flowTools, messageHelper)
        {
            
        }

        /// <summary>
        /// Base initialization runs first. The collections are then recreated, so a second call
        /// replaces the earlier rows instead of appending to them.
        /// </summary>
        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);

            ServiceStartupResultViewModels = new ObservableCollection<ServiceStartupResultViewModel>();
            ServiceStartupInformationVisibility = Configuration.ServiceStartupInformationIsVisible ? Visibility.Visible : Visibility.Collapsed;
            // Information2Visibility follows the service section here and is forced visible below
            // when remove-everything results are shown. It therefore stays collapsed only when
            // both sections are off.
            Information2Visibility = ServiceStartupInformationVisibility == Visibility.Visible ? Visibility.Visible : Visibility.Collapsed;

            if (Configuration.ServiceInformation != null)
            {
                // Sorting uses the localized state string (SERVICE_START_SUCCEEDED or
                // SERVICE_START_FAILED text) with the default string comparer. Which group comes
                // first therefore depends on the translated wording, not on success or failure.
                var serviceEntities = Configuration.ServiceInformation.Select(CreateServiceStartupResultViewModel).OrderBy(s => s.ServiceState);

                foreach (var serviceEntity in serviceEntities)
                {
                    ServiceStartupResultViewModels.Add(serviceEntity);
                }
            }

            RemoveEverythingResultsAreVisible = Configuration.RemoveEverything;
            RemoveEverythingResultViewModels = new ObservableCollection<RemoveEverythingResultViewModel>();
            if (RemoveEverythingResultsAreVisible)
            {
                Information2Visibility = Visibility.Visible;
                HandleRemoveEverythingResults();
            }
            // Only the exact value "1" switches CollectData on; any other value leaves whatever
            // the configuration already held.
            if (FlowTools.PropertyHandler.GetStringProperty("COLLECTDATA") == "1") {
                Configuration.CollectData = true;
            }
        }

        public bool RemoveEverythingResultsAreVisible
        {
            get { return Get(() => RemoveEverythingResultsAreVisible); }
            set { Set(() => RemoveEverythingResultsAreVisible, value); }
        }

        /// <summary>
        /// A service counts as started exactly when its MsiError is null or empty. That one flag
        /// drives the state text, the description, the two opposite running/not-running
        /// visibilities and the error tooltip. For example, an empty MsiError gives the
        /// SERVICE_START_SUCCEEDED text, running visible, and an empty, collapsed tooltip. Each row
        /// is initialized against this same configuration.
        /// </summary>
        private ServiceStartupResultViewModel CreateServiceStartupResultViewModel(ServiceEntity serviceEntity)
        {
            var serviceName = MsiServiceEnumToStringEnumMapper.Map(serviceEntity.Service, ResourceHandler);

            var isStarted = string.IsNullOrEmpty(serviceEntity.MsiError);

            var serviceState = isStarted ? ResourceHandler.GetStringResource("SERVICE_START_SUCCEEDED") : ResourceHandler.GetStringResource("SERVICE_START_FAILED");

            var serviceStateRunningVisibility = isStarted ? Visibility.Visible : Visibility.Collapsed;
            var serviceStateNotRunningVisibility = isStarted ? Visibility.Collapsed : Visibility.Visible;
            var serviceStateTooltipText = !string.IsNullOrEmpty(serviceEntity.MsiError) ? ResourceHandler.GetStringResource("SUCCESS_VIEW_SERVICE_STARTUP_ERROR_TIPS") : string.Empty;
            var serviceStateToolTipVisibility = !string.IsNullOrEmpty(serviceEntity.MsiError) ? Visibility.Visible : Visibility.Collapsed;
            var serviceStateDescription = isStarted ? ResourceHandler.GetStringResource("SERVICE_STATUS_SUCCESS") : ResourceHandler.GetStringResource("SERVICE_STATUS_ERROR_GENERAL");
            var serviceLogFolder = serviceEntity.LogFolder;

            var serviceStartupResult = new ServiceStartupResultViewModel(FlowTools)
                       {
                           ServiceName = serviceName,
                           ResourceHandler = ResourceHandler,
                           ServiceState = serviceState,
                           ServiceStateRunningVisibility = serviceStateRunningVisibility,
                           ServiceStateNotRunningVisibility = serviceStateNotRunningVisibility,
                           ServiceStateTooltipInformation = serviceStateTooltipText,
                           ServiceStateToolTipVisibility = serviceStateToolTipVisibility,
                           ServiceStateDescription = serviceStateDescription,
                           ServiceLogFolder = serviceLogFolder
                       };
            serviceStartupResult.InitializeViewModel(Configuration);

            return serviceStartupResult;
        }

        /// <summary>
        /// The Handle methods set these aggregates, and the row builders read them.
        /// CreateRootCertificateItem relies on AggregateCertificateDeletionResult having been set
        /// first.
        /// </summary>
        private ResultEnum AggregateCertificateDeletionResult { get; set; }

        private ResultEnum AggregateDataFileDeletionResult { get; set; }

        /// <summary>
        /// The certificate row is added before the data-file row, which fixes their display order.
        /// </summary>
        private void HandleRemoveEverythingResults()
        {
            HandleCertificateRemovalResults();
            HandleDataFileRemovalResults();
        }

        private void HandleCertificateRemovalResults()
        {
            // Only the Root certificate entry is considered. A null result list gives a
            // placeholder Unknown result. A list without a Root entry makes FirstOrDefault return
            // null, which the null-coalescing below also maps to Unknown.
            var rootCert = Configuration.DeleteCertificateResult != null ? 
                Configuration.DeleteCertificateResult.FirstOrDefault(x => x.CertType == SelneTro.Communication.Security.Certificates.CertType.Root) :
                new DeleteCertificateResult { Result = ResultEnum.Unknown };
            AggregateCertificateDeletionResult = rootCert?.Result ?? ResultEnum.Unknown;

            RemoveEverythingResultViewModels.Add(CreateRootCertificateItem());
        }

        private void HandleDataFileRemovalResults()
        {
            var productName = Configuration.ProductConfiguration.ProductName;

            string resultText;
            Visibility resultCheckmarkIsVisible;
            Visibility resultBlockedIsVisible;
            // A missing summary is reported as an unknown outcome, not as a failure.
            if (Configuration.DirectoryTreeDeletionSummary == null)
            {
                resultText = string.Format(ResourceHandler.GetStringResource("SUCCESS_VIEW_DATA_FILE_DELETION_RESULT_UNKNOWN"), productName);
                AggregateDataFileDeletionResult = ResultEnum.Unknown;
            }
            else
            {
                var deletionSummary = Configuration.DirectoryTreeDeletionSummary;
                resultText = GenerateDataFileDeletionResultText(deletionSummary, productName);

                // A single Error entry makes the whole aggregate Error; otherwise it is Success,
                // including when Results is empty.
                AggregateDataFileDeletionResult = deletionSummary.Results.Any(x => x.Result == ResultEnum.Error) ? ResultEnum.Error : ResultEnum.Success;
            }

            // Both visibilities come from the aggregate and are always opposite, so exactly one of
            // the two indicators is shown.
            resultCheckmarkIsVisible = AggregateDataFileDeletionResult == ResultEnum.Error ? Visibility.Visible : Visibility.Collapsed;
            resultBlockedIsVisible = AggregateDataFileDeletionResult == ResultEnum.Error ? Visibility.Collapsed : Visibility.Visible;

            RemoveEverythingResultViewModels.Add(new RemoveEverythingResultViewModel(FlowTools, resultBlockedIsVisible, resultCheckmarkIsVisible, resultText));
        }

        /// <summary>
        /// There are three outcomes. With no file deleted and no file error (both counts 0) the
        /// text is TOTALFAILURE; otherwise it is SUCCESS, replaced by ERRORS when any file or
        /// directory deletion failed. Example: 5 successes, 0 file errors and 1 directory error
        /// give ERRORS. Directory errors are not part of the first test, so 0/0 files with 2
        /// directory errors still gives TOTALFAILURE.
        /// </summary>
        private string GenerateDataFileDeletionResultText(DirectoryTreeDeletionSummaryEntity deletionSummary, string productName)
        {
            string resultText;
            if (deletionSummary.FileDeletionErrorCount == 0 && deletionSummary.FileDeletionSuccessCount == 0)
            {
                resultText = string.Format(ResourceHandler.GetStringResource("SUCCESS_VIEW_DATA_FILE_DELETION_RESULT_TOTALFAILURE"), productName);
            }
            else
            {
                resultText = string.Format(ResourceHandler.GetStringResource("SUCCESS_VIEW_DATA_FILE_DELETION_RESULT_SUCCESS"), productName);

                if (deletionSummary.FileDeletionErrorCount != 0 || deletionSummary.DirectoryDeletionErrorCount != 0)
                {
                    resultText = string.Format(ResourceHandler.GetStringResource("SUCCESS_VIEW_DATA_FILE_DELETION_RESULT_ERRORS"), productName);
                }
            }
            return resultText;
        }

        private RemoveEverythingResultViewModel CreateRootCertificateItem()
        {
            string resultText;
            var productName = Configuration.ProductConfiguration.ProductName;
            // The Unknown text is not formatted with the product name, unlike Error and Success.
            // Any other ResultEnum value throws ArgumentOutOfRangeException.
            switch (AggregateCertificateDeletionResult)
            {
                case ResultEnum.Unknown:
                    resultText = ResourceHandler.GetStringResource("SUCCESS_VIEW_CERTIFICATE_RESULT_UNKNOWN");
                    break;
                case ResultEnum.Error:
                    resultText = string.Format(ResourceHandler.GetStringResource("SUCCESS_VIEW_CERTIFICATE_RESULT_ERROR"), productName);
                    break;
                case ResultEnum.Success:
                    resultText = string.Format(ResourceHandler.GetStringResource("SUCCESS_VIEW_CERTIFICATE_RESULT_SUCCESS"), productName);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            var resultCheckmarkIsVisible = AggregateCertificateDeletionResult == ResultEnum.Error ? Visibility.Visible : Visibility.Collapsed;
            var resultBlockedIsVisible = AggregateCertificateDeletionResult == ResultEnum.Error ? Visibility.Collapsed : Visibility.Visible;
            return new RemoveEverythingResultViewModel(FlowTools, resultBlockedIsVisible, resultCheckmarkIsVisible, resultText);
        }
    }
}
