/*
 * Builds the summary page's data from the SummaryUiConfig passed to InitializeViewModel: the title
 * and information texts, one row per reported service, and, when uninstall cleanup is flagged, a
 * root certificate removal row and a data file removal row. A service row comes from a
 * ServiceEntity, where an empty MsiError means the start succeeded, and rows are ordered by their
 * state text. The cleanup path first sets an aggregate result for certificates and for data files,
 * then turns each into a message and a success/error visibility pair. The collections exist only
 * after InitializeViewModel has run.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Garvovex.Burn.Common;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Mappers;
using Garvovex.Burn.Common.Sense.Entities;
using Garvovex.Burn.Common.Sense.UiConfig;
using Garvovex.Burn.UI.Common.ViewModels;
using Garvovex.Burn.UI.Common.ViewModels.ItemControl;
using SelneTro.Communication.Security.Certificates;

namespace Garvovex.Burn.UI.Sense.ViewModels
{
    [Export("SummaryViewModel")]
    public class SummaryViewModel : ButtonViewModel
    {
        /// <summary>
        /// Null when the stored configuration is not a SummaryUiConfig, and InitializeViewModel
        /// reads Config members directly, so the configuration must be of that type.
        /// </summary>
        public SummaryUiConfig Config => _configuration as SummaryUiConfig;

        public string Title
        {
            get { return Get(() => Title); }
            set { Set(() => Title, value); }
        }

        public string Information
        {
            get { return Get(() => Information); }
            set { Set(() => Information, value); }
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
        public SummaryViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
        }

        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);

            Title = Config.SummaryTexts.Title;
            Information = Config.SummaryTexts.Information;
            // Recreated on each initialization, so rows from an earlier call are dropped rather
            // than appended to.
            ServiceStartupResultViewModels = new ObservableCollection<ServiceStartupResultViewModel>();

            // Collapsed both when ServiceInformation is null and when it is empty; an empty list
            // still reaches CreateServiceInfoViewModels but adds no rows.
            ServiceStartupInformationVisibility =
                Config.ProgressResults.ServiceInformation != null && Config.ProgressResults.ServiceInformation.Any() ? Visibility.Visible : Visibility.Collapsed;

            if (Config.ProgressResults.ServiceInformation != null)
            {
                CreateServiceInfoViewModels();
            }

            UninstallCleanupResultsAreVisible = Config.ProgressResults.UninstallCleanup;

            // Created even when the cleanup flag is false, so the collection is empty rather than
            // null in that case.
            RemoveEverythingResultViewModels = new ObservableCollection<RemoveEverythingResultViewModel>();

            if (UninstallCleanupResultsAreVisible)
            {
                HandleRemoveEverythingResults();
            }
        }

        private void CreateServiceInfoViewModels()
        {
            // OrderBy compares the localized state strings (succeeded versus failed text), not a
            // status value, so which group comes first depends on those two resource texts;
            // OrderBy is stable, so services with the same state keep their ServiceInformation
            // order.
            var serviceResults = Config.ProgressResults.ServiceInformation
                .Select(CreateServiceStartupResultViewModel)
                .OrderBy(s => s.ServiceState);

            // The query is deferred, so each row is built and initialized during this loop, not at
            // the Select above.
            foreach (var serviceResult in serviceResults)
            {
                ServiceStartupResultViewModels.Add(serviceResult);
            }
        }

        public bool UninstallCleanupResultsAreVisible
        {
            get { return Get(() => UninstallCleanupResultsAreVisible); }
            set { Set(() => UninstallCleanupResultsAreVisible, value); }
        }
        
        private ServiceStartupResultViewModel CreateServiceStartupResultViewModel(ServiceEntity serviceEntity)
        {
            var serviceName = MsiServiceEnumToStringEnumMapper.Map(serviceEntity.Service, ResourceHandler);

            // A null or empty MsiError counts as a started service; the values below all branch on
            // this, e.g. any non-empty MsiError gives the failed state text, the not-running
            // visibility, the error-tips tooltip and the general error description.
            var msiErrorMissing = string.IsNullOrEmpty(serviceEntity.MsiError);
            var serviceState = msiErrorMissing 
                ? ResourceHandler.GetStringResource("SERVICE_START_SUCCEEDED")
                : ResourceHandler.GetStringResource("SERVICE_START_FAILED");

            var serviceStateRunningVisibility = msiErrorMissing ? Visibility.Visible : Visibility.Collapsed;
            var serviceStateNotRunningVisibility = msiErrorMissing ? Visibility.Collapsed : Visibility.Visible;
            // Tests the opposite of msiErrorMissing, so a failed start gets tooltip text with a
            // visible tooltip and a success gets an empty, collapsed tooltip.
            var serviceStateTooltipInformation = !string.IsNullOrEmpty(serviceEntity.MsiError)
                ? ResourceHandler.GetStringResource("SUCCESS_VIEW_SERVICE_STARTUP_ERROR_TIPS")
                : string.Empty;
            var serviceStateToolTipVisibility = !string.IsNullOrEmpty(serviceEntity.MsiError) 
                ? Visibility.Visible
                : Visibility.Collapsed;
            var serviceStateDescription = msiErrorMissing ? ResourceHandler.GetStringResource("SERVICE_STATUS_SUCCESS") : ResourceHandler.GetStringResource("SERVICE_STATUS_ERROR_GENERAL");
            var serviceLogFolder = serviceEntity.LogFolder;

            var viewModel = new ServiceStartupResultViewModel(FlowTools)
            {
                ServiceName = serviceName, 
                ResourceHandler = ResourceHandler,
                ServiceState = serviceState, 
                ServiceStateRunningVisibility = serviceStateRunningVisibility,
                ServiceStateNotRunningVisibility = serviceStateNotRunningVisibility,
                ServiceStateTooltipInformation = serviceStateTooltipInformation,
                ServiceStateToolTipVisibility = serviceStateToolTipVisibility,
                ServiceStateDescription = serviceStateDescription,
                ServiceLogFolder = serviceLogFolder
            };

            // Each row is initialized with the same summary configuration as this view model.
            viewModel.InitializeViewModel(Config); 
            return viewModel;
        }

        /// <summary>
        /// Set by the handlers below and read when their rows are built, so each must be set before
        /// its row is created.
        /// </summary>
        private ResultEnum AggregateCertificateDeletionResult { get; set; }

        private ResultEnum AggregateDataFileDeletionResult { get; set; }

        private void HandleRemoveEverythingResults()
        {
            // The certificate row is added first, which fixes the order of the two rows in the
            // collection.
            HandleCertificateRemovalResults();
            HandleDataFileRemovalResults();
        }

        private void HandleCertificateRemovalResults()
        {
            // Only the first entry with CertType.Root counts and other certificate types are
            // ignored; a null list or no root entry falls back to Unknown, which becomes the
            // aggregate.
            var rootCertificateResult =
                Config.ProgressResults.DeleteCertificateResult?.FirstOrDefault(x => x.CertType == CertType.Root) ??
                new DeleteCertificateResult {Result = ResultEnum.Unknown};
            AggregateCertificateDeletionResult = rootCertificateResult?.Result ?? ResultEnum.Unknown;

            RemoveEverythingResultViewModels.Add(CreateRootCertificateItem());
        }

        private void HandleDataFileRemovalResults()
        {
            var productName = Config.ProductConfig.ProductName;
            // A missing DirectoryTreeDeletionSummary gives the unknown row; otherwise the
            // summary's counts and results decide the row.
            RemoveEverythingResultViewModels.Add(Config.ProgressResults.DirectoryTreeDeletionSummary ==null ? HandleDeletionResultUnknown(productName) : HandleDeletionResult(productName));
        }

        private RemoveEverythingResultViewModel HandleDeletionResult(string productName)
        {
            string resultMessage;
            var deletionSummary = Config.ProgressResults.DirectoryTreeDeletionSummary;

            // The message comes from the counters while the aggregate and visibilities come from
            // the Results list, so the two are worked out independently of each other.
            resultMessage = GenerateDataFileDeletionResultText(deletionSummary, productName);
            // One Error entry anywhere in Results makes the aggregate Error; anything else, an
            // empty Results list included, counts as Success.
            AggregateDataFileDeletionResult = deletionSummary.Results.Any(x => x.Result == ResultEnum.Error)
                ? ResultEnum.Error
                : ResultEnum.Success;

            // Exactly one of the two visibilities is Visible, chosen only by whether the aggregate
            // is Error.
            var errorVisibility = AggregateDataFileDeletionResult == ResultEnum.Error ? Visibility.Visible : Visibility.Collapsed;
            var successVisibility = AggregateDataFileDeletionResult == ResultEnum.Error ? Visibility.Collapsed : Visibility.Visible;

            return new RemoveEverythingResultViewModel(FlowTools, successVisibility, errorVisibility, resultMessage);
        }

        private string GenerateDataFileDeletionResultText(DirectoryTreeDeletionSummaryEntity deletionSummary, string productName)
        {
            string resultMessage;
            // No file deleted and no file failing selects the TOTALFAILURE text with only the
            // product name, whatever the directory error count is.
            if (deletionSummary.FileDeletionErrorCount == 0 && deletionSummary.FileDeletionSuccessCount == 0)
            {
                resultMessage = string.Format(
                    ResourceHandler.GetStringResource("SUCCESS_VIEW_DATA_FILE_DELETION_RESULT_TOTALFAILURE"), productName);
                return resultMessage;
            }

            // Default text with the product name and success count; e.g. 12 deleted files and no
            // file or directory errors keep this SUCCESS text with 12.
            resultMessage = string.Format(
                ResourceHandler.GetStringResource("SUCCESS_VIEW_DATA_FILE_DELETION_RESULT_SUCCESS"), productName,
                deletionSummary.FileDeletionSuccessCount);

            // Any file or directory error swaps in the ERRORS text with the same two arguments;
            // e.g. 12 successes and 1 directory error give ERRORS with 12.
            if (deletionSummary.FileDeletionErrorCount != 0 || deletionSummary.DirectoryDeletionErrorCount != 0)
            {
                resultMessage = string.Format(
                    ResourceHandler.GetStringResource("SUCCESS_VIEW_DATA_FILE_DELETION_RESULT_ERRORS"), productName,
                    deletionSummary.FileDeletionSuccessCount);
            }

            return resultMessage;
        }

        private RemoveEverythingResultViewModel HandleDeletionResultUnknown(string productName)
        {
            var unknownText = string.Format(
                ResourceHandler.GetStringResource("SUCCESS_VIEW_DATA_FILE_DELETION_RESULT_UNKNOWN"), productName);
            // Unknown is shown with the success visibility on and the error visibility collapsed.
            AggregateDataFileDeletionResult = ResultEnum.Unknown;

            return new RemoveEverythingResultViewModel(FlowTools, Visibility.Visible, Visibility.Collapsed, unknownText);
        }

        private RemoveEverythingResultViewModel CreateRootCertificateItem()
        {
            string certificateResultText;
            var productName = Config.ProductConfig.ProductName;

            // Only Unknown, Error and Success have texts; any other ResultEnum value throws
            // ArgumentOutOfRangeException during initialization.
            switch (AggregateCertificateDeletionResult)
            {
                case ResultEnum.Unknown:
                    // The unknown text is used as is, without the product name.
                    certificateResultText = ResourceHandler.GetStringResource("SUCCESS_VIEW_CERTIFICATE_RESULT_UNKNOWN");
                    break;
                case ResultEnum.Error:
                    certificateResultText = string.Format(ResourceHandler.GetStringResource("SUCCESS_VIEW_CERTIFICATE_RESULT_ERROR"),
                        productName);
                    break;
                case ResultEnum.Success:
                    certificateResultText = string.Format(ResourceHandler.GetStringResource("SUCCESS_VIEW_CERTIFICATE_RESULT_SUCCESS"),
                        productName);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Unknown, like Success, shows the success visibility; only Error shows the error one.
            var totalErrorVisibility = AggregateCertificateDeletionResult == ResultEnum.Error ? Visibility.Visible : Visibility.Collapsed;
            var successVisibility = AggregateCertificateDeletionResult == ResultEnum.Error ? Visibility.Collapsed : Visibility.Visible;

            return new RemoveEverythingResultViewModel(FlowTools, successVisibility, totalErrorVisibility, certificateResultText);
        }
    }
}
