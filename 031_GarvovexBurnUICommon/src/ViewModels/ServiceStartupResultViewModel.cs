/*
 * Shows one service's start-up result on the success page and lets the user open that service's
 * log folder. The creator sets the display properties, including ServiceLogFolder, then calls
 * InitializeViewModel. That call checks once whether the folder exists, sets the folder's
 * visibility and tooltip, and creates the button command. The command opens the folder through the
 * shell only if it existed at initialization, and it logs any failure instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Mappers;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    /// <summary>
    /// Has no Export attribute; it is built with new, and each instance is set up by its creator.
    /// </summary>
    public class ServiceStartupResultViewModel : BaseViewModel
    {
        private readonly IFileSystemManager _fileSystemManager;
        private readonly ISystemDependencyManager _systemDependencyManager;
        /// <summary>
        /// Holds the folder-exists result taken at initialization; the button handler does not
        /// check again.
        /// </summary>
        private bool _serviceLogFolderIsEnabled;

        public string ServiceName
        {
            get { return Get(() => ServiceName); }
            set { Set(() => ServiceName, value); }
        }

        public string ServiceState
        {
            get { return Get(() => ServiceState); }
            set { Set(() => ServiceState, value); }
        }

        public string ServiceLogFolder
        {
            get { return Get(() => ServiceLogFolder); }
            set { Set(() => ServiceLogFolder, value); }
        }

        public Visibility ServiceLogFolderVisibility
        {
            get { return Get(() => ServiceLogFolderVisibility); }
            set { Set(() => ServiceLogFolderVisibility, value); }
        }

        public string ServiceLogFolderTooltip
        {
            get { return Get(() => ServiceLogFolderTooltip); }
            set { Set(() => ServiceLogFolderTooltip, value); }
        }

        public string ServiceStateTooltipInformation
        {
            get { return Get(() => ServiceStateTooltipInformation); }
            set { Set(() => ServiceStateTooltipInformation, value); }
        }

        public Visibility ServiceStateToolTipVisibility
        {
            get { return Get(() => ServiceStateToolTipVisibility); }
            set { Set(() => ServiceStateToolTipVisibility, value); }
        }

        public string ServiceStateDescription
        {
            get { return Get(() => ServiceStateDescription); }
            set { Set(() => ServiceStateDescription, value); }
        }

        public Visibility ServiceStateRunningVisibility
        {
            get { return Get(() => ServiceStateRunningVisibility); }
            set { Set(() => ServiceStateRunningVisibility, value); }
        }

        public Visibility ServiceStateNotRunningVisibility
        {
            get { return Get(() => ServiceStateNotRunningVisibility); }
            set { Set(() => ServiceStateNotRunningVisibility, value); }
        }

        public RelayCommand LogFolderButtonCommand { get; set; }

        public ServiceStartupResultViewModel(IFlowTools flowTools) :
            base(flowTools)
        {
            _fileSystemManager = flowTools.FileSystemManager;
            _systemDependencyManager = flowTools.SystemDependencyManager;
        }

        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);

            // ServiceLogFolder must be set before this call, because this is the only point where
            // the folder's existence is checked.
            _serviceLogFolderIsEnabled = _fileSystemManager.FolderExists(ServiceLogFolder);
            // An empty or null path gives Hidden, which keeps the button's layout space in WPF,
            // whereas Collapsed would remove it.
            ServiceLogFolderVisibility = string.IsNullOrEmpty(ServiceLogFolder) ? Visibility.Hidden : Visibility.Visible;
            ServiceLogFolderTooltip = _serviceLogFolderIsEnabled
                ? ResourceHandler.GetStringResource("SUCCESS_VIEW_SERVICE_LOG_FOLDER_TOOLTIP")
                : ResourceHandler.GetStringResource("SUCCESS_VIEW_SERVICE_LOG_FOLDER_NONEXISTENT_TOOLTIP");

            // The command can always execute; the existence check happens inside the handler, so
            // clicking for a missing folder does nothing.
            LogFolderButtonCommand = new RelayCommand(LogFolderButtonChanged, () => true);
        }

        private void LogFolderButtonChanged()
        {
            // Any exception from starting the shell process is logged with the path and is not
            // rethrown. The Logger cast throws if Logger does not implement ILogger.
            try
            {
                if (_serviceLogFolderIsEnabled)
                {
                    _systemDependencyManager.StartShellExecuteProcess(ServiceLogFolder, ProcessWindowStyle.Normal, true);
                }
            }
            catch (Exception exception)
            {
                ((ILogger)Logger).AppendToLog($"Failed to open log folder: {ServiceLogFolder}, Exception: {exception}");
            }
        }
    }
}
