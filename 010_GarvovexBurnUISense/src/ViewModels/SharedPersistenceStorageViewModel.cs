/*
 * Drives a setup screen where the user picks a shared root folder and three subfolders (apps,
 * archived logs, static content), and keeps each choice mirrored into the injected configuration
 * object. Unchecked subfolders are derived from the root by appending a fixed suffix, while
 * checked ones keep their own path, and every path change recomputes the state of the Next button.
 * After setup, a background loop re-validates the folders with the stored credentials about once a
 * second. It pushes the result onto the UI thread as a list of message items, enabling or
 * disabling Next again, until navigation away or a message flagged as a loop stopper ends it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Command;
using Garvovex.Burn.Common;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common.Logic;
using Garvovex.Burn.UI.Common.ViewModels;
using Garvovex.Burn.UI.Common.ViewModels.ItemControl;

namespace Garvovex.Burn.UI.Sense.ViewModels
{
    /// <summary>
    /// Handles the shared persistence storage screen logic
    /// </summary>
    [Export("SharedPersistenceStorageViewModel")]
    public class SharedPersistenceStorageViewModel : ButtonViewModel, IDataErrorInfo
    {
        #region Fields

        /// <summary>
        /// Opens the folder picker for the Browse command; it is seeded with the current path of
        /// the chosen field.
        /// </summary>
        private readonly IFolderBrowseManager _folderBrowse;

        // Used for refreshing page
        private readonly IValidationManager _validationManager;
        /// <summary>
        /// Static, so it is shared by every instance for the life of the process. Any folder setter
        /// that actually changes a value sets it to true, and nothing in this class sets it back to
        /// false. While it is false, ToggleNextButtonVisibility keeps Next disabled.
        /// </summary>
        private static bool _hasChanged;
        /// <summary>
        /// Browse command parameters are matched against these names to choose which path property
        /// to read and write. A name that matches none of them reads as an empty path and writes
        /// nothing.
        /// </summary>
        private const string RootPathTextboxName = "RootPathTextBox";
        private const string StaticContentRootPathTextboxName = "StaticContentRootPathTextBox";
        private const string ArchivedLogsRootPathTextboxName = "ArchivedLogsRootPathTextBox";
        private const string AppsRootPathTextboxName = "AppsRootPathTextBox";
        /// <summary>
        /// Appended to the root with plain string concatenation and no trimming. For example,
        /// "\\HOST\root" becomes "\\HOST\root\Apps", but a root ending in a backslash, such as
        /// "D:\data\", becomes "D:\data\\Apps".
        /// </summary>
        private const string StaticContentExpansion = "\\StaticContent";
        private const string ArchivedLogsExpansion = "\\ArchivedLogs";
        private const string AppsExpansion = "\\Apps";
        /// <summary>
        /// Written by the UI thread and read by the background refresh loop. Setting it to true
        /// ends the loop after its current iteration.
        /// </summary>
        private bool _stopRefreshLoop;
        #endregion        
        
        #region Constructors

        /// <summary>
        /// Only stores dependencies here; texts, commands and folder values are filled in later by
        /// InitializeViewModel.
        /// </summary>
        [ImportingConstructor]
        public SharedPersistenceStorageViewModel(IFlowTools flowTools, IFolderBrowseManager folderBrowse, IMessageHelper messageHelper)
            : base(flowTools, messageHelper)
        {
            _folderBrowse = folderBrowse;
            _validationManager = flowTools.ValidationManager;

        }

        #endregion


        #region Properties

        /// <summary>
        /// Uses an "as" cast, so it returns null when the base configuration is of another type.
        /// Most setters below check for null before touching it.
        /// </summary>
        public SharedPersistenceStorageUIConfiguration Configuration
        {
            get { return _configuration as SharedPersistenceStorageUIConfiguration; }
        }

        #region Texts


        public string SharedPersistenceStorageViewTitleText { get; set; }
        public string RootFolderTitle { get; set; }
        public string StaticContentFolderTitle { get; set; }
        public string ArchivedLogsFolderTitle { get; set; }
        public string AppsFolderTitle { get; set; }
        public string StorageExplainationText { get; set; }
        public string RootFolderTooltipHelpText { get; set; }
        public string StaticContentFolderTooltipHelpText { get; set; }
        public string ArchivedLogsFolderTooltipHelpText { get; set; }
        public string AppsFolderTooltipHelpText { get; set; }
        public string SharedPersistenceStorageFoldersReadyText { get; set; }

        #endregion

        #region Declared Properties
        /// <summary>
        /// Checked means the user supplies this subfolder; unchecked means it follows the root
        /// folder.
        /// </summary>
        public bool AppsFolderChecked
        {
            get { return Get(() => AppsFolderChecked); }
            set
            {
                Set(() => AppsFolderChecked, value);

                // Writes to Configuration without a null check, so the configuration must already
                // be set when this setter runs, as it is in InitializeViewModel.
                Configuration.AppsFolderChecked = value;

                // Unchecking immediately replaces the apps path with root + "\Apps". That value
                // goes through the AppsRootFolder setter, so it is saved and Next is re-evaluated.
                if (!value)
                {
                    AppsRootFolder = ExpandFolderFromRoot(RootFolder, AppsExpansion);
                }
            }
        }

        /// <summary>
        /// Same pattern as AppsFolderChecked: unchecking resets the path to root + "\ArchivedLogs".
        /// </summary>
        public bool ArchivedLogsFolderChecked
        {
            get { return Get(() => ArchivedLogsFolderChecked); }
            set
            {
                Set(() => ArchivedLogsFolderChecked, value);

                Configuration.ArchivedLogsFolderChecked = value;

                if (!value)
                {
                    ArchivedLogsRootFolder = ExpandFolderFromRoot(RootFolder, ArchivedLogsExpansion);
                }
            }
        }

        /// <summary>
        /// Same pattern as AppsFolderChecked: unchecking resets the path to root +
        /// "\StaticContent".
        /// </summary>
        public bool StaticContentFolderChecked
        {
            get { return Get(() => StaticContentFolderChecked); }
            set
            {
                Set(() => StaticContentFolderChecked, value);

                Configuration.StaticContentFolderChecked = value;

                if (!value)
                {
                    StaticContentRootFolder = ExpandFolderFromRoot(RootFolder, StaticContentExpansion);
                }
            }
        }

        public string RootFolder
        {
            get { return Get(() => RootFolder); }
            set
            {
                Set(() => RootFolder, value);
                // The bound value is stored before this check, so the UI always shows the new
                // text. The side effects below run only when the value differs from what the
                // configuration already holds. That is why reloading values from Configuration in
                // SetRootFolders changes nothing else.
                if (Configuration == null || Configuration.RootFolder == RootFolder)
                {
                    return;
                }
                // Saved before ExpandFolderNames, because the subfolder setters it triggers each
                // call ToggleNextButtonVisibility, which reads Configuration.RootFolder and must
                // see the new root.
                Configuration.RootFolder = RootFolder;
                _hasChanged = true;
                ExpandFolderNames(value);
                // A new root makes the old root validation message stale. The message is cleared
                // and the error banner hidden, so the refresh loop will run the live validation
                // again instead of repeating the old error.
                if (!string.IsNullOrEmpty(Configuration.StoragePathsValidationConfiguration.RootFolderValidationMessage))
                {
                    ClearError();
                    Configuration.StoragePathsValidationConfiguration.RootFolderValidationMessage = string.Empty;
                }
                // Runs last, after the subfolders and the validation message are updated, so the
                // button decision sees the final state.
                ToggleNextButtonVisibility();
            }
        }

        /// <summary>
        /// Same flow as RootFolder without the subfolder expansion: save on a real change, mark as
        /// changed, clear a stale apps validation message, then re-evaluate Next.
        /// </summary>
        public string AppsRootFolder
        {
            get { return Get(() => AppsRootFolder); }
            set
            {
                Set(() => AppsRootFolder, value);
                if (Configuration == null || Configuration.AppsRootFolder == AppsRootFolder)
                {
                    return;
                }
                Configuration.AppsRootFolder = AppsRootFolder;
                _hasChanged = true;
                if (!string.IsNullOrEmpty(Configuration.StoragePathsValidationConfiguration.AppsFolderValidationMessage))
                {
                    ClearError();
                    Configuration.StoragePathsValidationConfiguration.AppsFolderValidationMessage = string.Empty;
                }
                ToggleNextButtonVisibility();
            }
        }

        /// <summary>
        /// Same flow as AppsRootFolder, for the archived logs path and its validation message.
        /// </summary>
        public string ArchivedLogsRootFolder
        {
            get { return Get(() => ArchivedLogsRootFolder); }
            set
            {
                Set(() => ArchivedLogsRootFolder, value);
                if (Configuration == null || Configuration.ArchivedLogsRootFolder == ArchivedLogsRootFolder)
                {
                    return;
                }
                Configuration.ArchivedLogsRootFolder = ArchivedLogsRootFolder;
                _hasChanged = true;

                if (!string.IsNullOrEmpty(Configuration.StoragePathsValidationConfiguration.ArchivedLogsFolderValidationMessage))
                {
                    ClearError();
                    Configuration.StoragePathsValidationConfiguration.ArchivedLogsFolderValidationMessage = string.Empty;
                }
                ToggleNextButtonVisibility();
            }
        }

        /// <summary>
        /// Same flow as AppsRootFolder, for the static content path and its validation message.
        /// </summary>
        public string StaticContentRootFolder
        {
            get { return Get(() => StaticContentRootFolder); }
            set
            {
                Set(() => StaticContentRootFolder, value);
                if (Configuration == null || Configuration.StaticContentRootFolder == StaticContentRootFolder)
                {
                    return;
                }
                Configuration.StaticContentRootFolder = StaticContentRootFolder;
                _hasChanged = true;

                if (!string.IsNullOrEmpty(Configuration.StoragePathsValidationConfiguration.StaticContentFolderValidationMessage))
                {
                    ClearError();
                    Configuration.StoragePathsValidationConfiguration.StaticContentFolderValidationMessage = string.Empty;
                }
                ToggleNextButtonVisibility();
            }
        }


        /// <summary>
        /// Filled from the configuration in Init. The refresh loop reads it on every pass, so edits
        /// take effect on the next validation.
        /// </summary>
        public string UserNameForSharedFolder
        {
            get { return Get(() => UserNameForSharedFolder); }
            set { Set(() => UserNameForSharedFolder, value); }
        }


        /// <summary>
        /// Converted to a plain string on every refresh pass before it is passed to the folder
        /// validation.
        /// </summary>
        public SecureString UserPasswordForSharedFolder
        {
            get { return Get(() => UserPasswordForSharedFolder); }
            set { Set(() => UserPasswordForSharedFolder, value); }
        }
        public string SharedPersistenceStorageDocumentationPreLinkText { get; set; }

        public string SharedPersistenceStorageDocumentationLinkText { get; set; }

        public string SharedPersistenceStorageDocumentationLinkUri { get; set; }

        /// <summary>
        /// Created in Init and bound to PopulateFolders.
        /// </summary>
        public RelayCommand PopulateFoldersCommand { get; set; }
        #endregion

        #region Error handling

        /// <summary>
        /// Holds the first stored validation message in the order chosen by SetErrorText, or an
        /// empty string when there is none.
        /// </summary>
        public string ErrorText
        {
            get { return Get(() => ErrorText); }
            set { Set(() => ErrorText, value); }
        }

        /// <summary>
        /// Hidden rather than Collapsed, so in WPF the banner keeps its layout space while it is
        /// invisible.
        /// </summary>
        public Visibility ErrorVisibility
        {
            get
            {
                return Get(() => ErrorVisibility);
            }
            set
            {
                Set(() => ErrorVisibility, value);
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Takes the text box name as its parameter, so one command serves all four Browse buttons.
        /// </summary>
        public RelayCommand<object> BrowseCommand
        {
            get
            {
                return Get(() => BrowseCommand);
            }
            set
            {
                Set(() => BrowseCommand, value);
            }
        }
        #endregion

        /// <summary>
        /// Replaced with a new collection on each refresh pass instead of being changed in place.
        /// SetErrorText treats "not null and empty" as a special case.
        /// </summary>
        public ObservableCollection<SharedPersistenceStorageItemViewModel> SharedPersistenceStorageItemViewModels
        {
            get
            {
                return Get(() => SharedPersistenceStorageItemViewModels);
            }
            set
            {
                Set(() => SharedPersistenceStorageItemViewModels, value);
            }
        }
        #endregion

        #region Init


        /// <summary>
        /// SetTextStrings must run before InitializeSharedPersistenceStorageDocumentation, because
        /// the documentation link text copies the title that SetTextStrings loads.
        /// </summary>
        public void Init( string productName, bool isUpgrade)
        {
            SetTextStrings(productName, isUpgrade);

            InitializeSharedPersistenceStorageDocumentation();

            PopulateFoldersCommand = new RelayCommand(PopulateFolders);

            // Credentials are copied once from the configuration here. They are not written back
            // anywhere in this class.
            UserNameForSharedFolder = Configuration.UserName;

            UserPasswordForSharedFolder = Configuration.Password;

        }

        private void SetTextStrings( string productName, bool isUpgrade)
        {
            SharedPersistenceStorageViewTitleText = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_STORAGE_TITLE");

            // An upgrade gets its own explanation resource. Both resources are formatted with the
            // product name as argument {0}.
            StorageExplainationText =
                !isUpgrade ?
                string.Format(ResourceHandler.GetStringResource("SHARED_PERSISTENCE_STORAGE_EXPLAINATION"), productName) :
                string.Format(ResourceHandler.GetStringResource("SHARED_PERSISTENCE_STORAGE_UPGRADE_EXPLAINATION"), productName);

            RootFolderTitle = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_ROOT_FOLDER");
            AppsFolderTitle = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_APPS_FOLDER");
            ArchivedLogsFolderTitle = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_ARCHIVED_LOGS_FOLDER");
            StaticContentFolderTitle = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_STATIC_CONTENT_FOLDER");

            RootFolderTooltipHelpText = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_STORAGE_ROOT_FOLDER_TOOLTIP");
            AppsFolderTooltipHelpText = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_STORAGE_APPS_FOLDER_TOOLTIP");
            ArchivedLogsFolderTooltipHelpText = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_STORAGE_ARCHIVED_LOGS_FOLDER_TOOLTIP");
            StaticContentFolderTooltipHelpText = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_STORAGE_STATIC_CONTENT_FOLDER_TOOLTIP");
        }

        /// <summary>
        /// Fills in default paths under a share named after this machine. It does nothing when the
        /// configuration is missing.
        /// </summary>
        private void PopulateFolders()
        {
            if (Configuration != null)
            {
                var machineName = FlowTools.SystemDependencyManager.GetMachineName();
                // For a machine named HOST this builds "\\HOST\root".
                var newPath = @"\\" + machineName + @"\root";
                // The RootFolder setter already expands any unchecked subfolders. The three lines
                // below then set all three subfolders explicitly, whatever their checkboxes say.
                RootFolder = newPath;
                AppsRootFolder = newPath + AppsExpansion;
                ArchivedLogsRootFolder = newPath + ArchivedLogsExpansion;
                StaticContentRootFolder = newPath + StaticContentExpansion;
            }
        }

        /// <summary>
        /// Order matters: texts, then folder paths, then checkbox states, then the error banner and
        /// the Next button, and the background validation last.
        /// </summary>
        public override void InitializeViewModel(IUiConfig configuration)
        {

            // Must run first, because Configuration is read on the very next line.
            base.InitializeViewModel(configuration);

            var productName = Configuration.ProductConfiguration.ProductName;
            // A non-empty installed version is treated as an upgrade, which selects the upgrade
            // explanation text.
            Init( productName, !string.IsNullOrEmpty(Configuration.ProductConfiguration.InstalledVersion));

            BrowseCommand = new RelayCommand<object>(BrowseCommandWithTextboxNameParameter);

            // Paths are loaded before checkbox states. Loading a false checkbox then rewrites that
            // subfolder as root + suffix, replacing the value loaded here.
            SetRootFolders();

            SetCheckedFolders();

            // Shows any validation message already stored in the configuration before the first
            // refresh pass replaces the item list.
            ErrorText = SetErrorText();

            ErrorVisibility = string.IsNullOrEmpty(ErrorText) ? Visibility.Hidden : Visibility.Visible;

            ToggleNextButtonVisibility();

            // Compares in lower case, so the background validation starts only when the saved root
            // no longer contains the placeholder text "Example: \\server\share" in any casing.
            if (!Configuration.RootFolder.ToLower().Contains("Example: \\\\server\\share".ToLower()))
            {
                StartRefreshPage();
            }
        }

        /// <summary>
        /// Each value comes from Configuration itself, so the setters find no difference and skip
        /// their side effects.
        /// </summary>
        private void SetRootFolders()
        {
            RootFolder = Configuration.RootFolder;
            AppsRootFolder = Configuration.AppsRootFolder;
            ArchivedLogsRootFolder = Configuration.ArchivedLogsRootFolder;
            StaticContentRootFolder = Configuration.StaticContentRootFolder;
        }

        /// <summary>
        /// The setters write the same values back to Configuration. A false value also re-derives
        /// that subfolder from the current root.
        /// </summary>
        private void SetCheckedFolders()
        {
            AppsFolderChecked = Configuration.AppsFolderChecked;
            ArchivedLogsFolderChecked = Configuration.ArchivedLogsFolderChecked;
            StaticContentFolderChecked = Configuration.StaticContentFolderChecked;
        }

        private void InitializeSharedPersistenceStorageDocumentation()
        {
            SharedPersistenceStorageFoldersReadyText = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_STORAGE_VIEW_READY_MESSAGE");
            SharedPersistenceStorageDocumentationPreLinkText = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_STORAGE_DOCUMENTATION_PRE_LINK_TEXT");
            // The link is labelled with the screen title, so SetTextStrings must have run before
            // this method.
            SharedPersistenceStorageDocumentationLinkText = SharedPersistenceStorageViewTitleText;
            // The documentation address is the product's base URL with a fixed alias appended,
            // with no separator added in between.
            SharedPersistenceStorageDocumentationLinkUri = Configuration.ProductConfiguration.DocumentationUrl + DocumentationConstants.SHARED_PERSISTENCE_STORAGE_INFO_ALIAS;
        }

        /// <summary>
        /// Returns the first non-empty stored message in this priority order: root, apps, archived
        /// logs, static content. It returns an empty string when there is none, and also when
        /// Configuration is null, because the null-conditional operator then yields null for the
        /// whole chain.
        /// </summary>
        private string SetErrorText()
        {
            // The root message counts only when the item list exists and is empty. While the list
            // is null, before any refresh pass, or has items, the check moves straight to the
            // subfolder messages.
            if ((SharedPersistenceStorageItemViewModels != null) && (SharedPersistenceStorageItemViewModels.Count == 0))
            {
                if (!string.IsNullOrEmpty(Configuration?.StoragePathsValidationConfiguration.RootFolderValidationMessage))
                {
                    return Configuration.StoragePathsValidationConfiguration.RootFolderValidationMessage;
                }
            }

            if (!string.IsNullOrEmpty(Configuration?.StoragePathsValidationConfiguration.AppsFolderValidationMessage))
            {
                return Configuration.StoragePathsValidationConfiguration.AppsFolderValidationMessage;
            }

            if (!string.IsNullOrEmpty(Configuration?.StoragePathsValidationConfiguration.ArchivedLogsFolderValidationMessage))
            {
                return Configuration.StoragePathsValidationConfiguration.ArchivedLogsFolderValidationMessage;
            }

            return !string.IsNullOrEmpty(Configuration?.StoragePathsValidationConfiguration.StaticContentFolderValidationMessage)
                ? Configuration.StoragePathsValidationConfiguration.StaticContentFolderValidationMessage : string.Empty;
        }

        /// <summary>
        /// The picker starts at the field's current path. A null or empty result leaves the field
        /// as it was.
        /// </summary>
        private void OpenFileDialog(string textBoxName)
        {
            var folderBrowseResult = _folderBrowse.Browse(GetPathFromTextBox(textBoxName));

            if (!string.IsNullOrEmpty(folderBrowseResult))
            {
                SetPathFromTextBox(textBoxName, folderBrowseResult);
            }
        }
        #endregion


        #region Browse and fill textboxes 
        private void BrowseCommandWithTextboxNameParameter(object state)
        {
            // A parameter that is not a string becomes null. It then matches no text box name, so
            // the picker opens with an empty path and its result is discarded.
            var textBoxName = state as string;
            OpenFileDialog(textBoxName);
        }

        /// <summary>
        /// Any name not listed, including null, returns the empty string set at the start.
        /// </summary>
        private string GetPathFromTextBox(string textBoxName)
        {
            var path = "";
            switch (textBoxName)
            {
                case RootPathTextboxName:
                    path = RootFolder;
                    break;
                case AppsRootPathTextboxName:
                    path = AppsRootFolder;
                    break;
                case ArchivedLogsRootPathTextboxName:
                    path = ArchivedLogsRootFolder;
                    break;
                case StaticContentRootPathTextboxName:
                    path = StaticContentRootFolder;
                    break;
            }
            return path;
        }

        /// <summary>
        /// Goes through the property setters, so a picked folder is saved and validated the same
        /// way as a typed one.
        /// </summary>
        private void SetPathFromTextBox(string textBoxName, string path)
        {
            switch (textBoxName)
            {
                case RootPathTextboxName:
                    RootFolder = path;
                    break;
                case AppsRootPathTextboxName:
                    AppsRootFolder = path;
                    break;
                case ArchivedLogsRootPathTextboxName:
                    ArchivedLogsRootFolder = path;
                    break;
                case StaticContentRootPathTextboxName:
                    StaticContentRootFolder = path;
                    break;
            }
        }
        #endregion


        /// <summary>
        /// Called only from the RootFolder setter when the root really changes. Each unchecked
        /// subfolder follows the new root, and checked ones keep their own value.
        /// </summary>
        private void ExpandFolderNames(string path)
        {
            if (!AppsFolderChecked)
            {
                AppsRootFolder = ExpandFolderFromRoot(path, AppsExpansion);
            }

            if (!ArchivedLogsFolderChecked)
            {
                ArchivedLogsRootFolder = ExpandFolderFromRoot(path, ArchivedLogsExpansion);
            }

            if (!StaticContentFolderChecked)
            {
                StaticContentRootFolder = ExpandFolderFromRoot(path, StaticContentExpansion);
            }
        }

        /// <summary>
        /// Plain concatenation: ("\\HOST\root", "\Apps") gives "\\HOST\root\Apps". Nothing is
        /// trimmed or normalised.
        /// </summary>
        private string ExpandFolderFromRoot(string root, string expansion)
        {
            return root + expansion;
        }


        #region IDataErrorInfo
        /// <summary>
        /// Implements IDataErrorInfo by returning the stored validation message for the named
        /// property. Unknown names, and a null Configuration, give an empty string.
        /// </summary>
        public string this[string columnName]
        {
            // This is only used in command bindings, no gui validation here
            get
            {
                // Reset on every lookup, so the Error property holds only the result of the latest
                // lookup.
                Error = string.Empty;
                if (Configuration == null)
                {
                    return Error;
                }

                switch (columnName)
                {
                    case "RootFolder":
                        Error = !string.IsNullOrEmpty(Configuration.StoragePathsValidationConfiguration.RootFolderValidationMessage)
                            ? Configuration.StoragePathsValidationConfiguration.RootFolderValidationMessage : string.Empty;
                        break;
                    case "AppsRootFolder":
                        Error = !string.IsNullOrEmpty(Configuration.StoragePathsValidationConfiguration.AppsFolderValidationMessage)
                            ? Configuration.StoragePathsValidationConfiguration.AppsFolderValidationMessage : string.Empty;
                        break;
                    case "ArchivedLogsRootFolder":
                        Error = !string.IsNullOrEmpty(Configuration.StoragePathsValidationConfiguration.ArchivedLogsFolderValidationMessage)
                            ? Configuration.StoragePathsValidationConfiguration.ArchivedLogsFolderValidationMessage : string.Empty;
                        break;
                    case "StaticContentRootFolder":
                        Error = !string.IsNullOrEmpty(Configuration.StoragePathsValidationConfiguration.StaticContentFolderValidationMessage)
                            ? Configuration.StoragePathsValidationConfiguration.StaticContentFolderValidationMessage : string.Empty;
                        break;
                }
                return Error;
            }
        }

        // Exception thrown for every DataGrid cell when adding and deleting items unless Error property exists for DataGrid
        public string Error { get; private set; }
        #endregion


        /// <summary>
        /// Only hides the banner; ErrorText keeps its old text.
        /// </summary>
        private void ClearError()
        {
            ErrorVisibility = Visibility.Hidden;
        }

        /// <summary>
        /// Decides the state of the Next button, raising the configuration-changed event only when
        /// it sets a new state, except in the first branch. Nothing has been changed yet: Next
        /// stays disabled, and the event is raised every time.
        /// </summary>
        private void ToggleNextButtonVisibility()
        {
            if (!_hasChanged)
            {
                Configuration.ButtonConfiguration.Next = VisibilityEnum.Disabled;
                MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
            }
            else if (Configuration.StoragePathsValidationConfiguration.HasError() && Configuration.ButtonConfiguration.Next != VisibilityEnum.Disabled)
            {
                // A stored validation error disables Next, unless it is already disabled.
                Configuration.ButtonConfiguration.Next = VisibilityEnum.Disabled;
                MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
            }
            else if (!Configuration.StoragePathsValidationConfiguration.HasError() && Configuration.ButtonConfiguration.Next != VisibilityEnum.Visible
                && !string.IsNullOrWhiteSpace(Configuration.RootFolder))
            {
                // No stored error and a non-blank root enable Next, unless it is already visible.
                Configuration.ButtonConfiguration.Next = VisibilityEnum.Visible;
                MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
            }
            else
            {
                // Only check these if have not yet validated.
                var isEmpty = false;
                // The root must not be blank, and a checked subfolder must not be blank either. An
                // unchecked subfolder is always derived from the root, so it is not checked.
                if (string.IsNullOrWhiteSpace(Configuration.RootFolder))
                {
                    isEmpty = true;
                }
                if (Configuration.StaticContentFolderChecked && string.IsNullOrWhiteSpace(Configuration.StaticContentRootFolder))
                {
                    isEmpty = true;
                }
                if (Configuration.ArchivedLogsFolderChecked && string.IsNullOrWhiteSpace(Configuration.ArchivedLogsRootFolder))
                {
                    isEmpty = true;
                }
                if (Configuration.AppsFolderChecked && string.IsNullOrWhiteSpace(Configuration.AppsRootFolder))
                {
                    isEmpty = true;
                }
                // The button state changes, and the event is raised, only when it differs from the
                // new one.
                if (isEmpty && Configuration.ButtonConfiguration.Next != VisibilityEnum.Disabled)
                {
                    Configuration.ButtonConfiguration.Next = VisibilityEnum.Disabled;
                    MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
                }
                else if (!isEmpty && Configuration.ButtonConfiguration.Next != VisibilityEnum.Visible)
                {
                    Configuration.ButtonConfiguration.Next = VisibilityEnum.Visible;
                    MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
                }

            }
        }

        #region Refresh validation messages

        /// <summary>
        /// Runs the validation loop on a task so the UI stays responsive. Each pass builds exactly
        /// one message and applies it on the UI thread.
        /// </summary>
        private void StartRefreshPage()
        {
            _stopRefreshLoop = false;

            // Captured here because the loop runs off the UI thread and needs this dispatcher to
            // update bound properties.
            var dispatcher = Dispatcher.CurrentDispatcher; // Assumption made that this method is called on the GUI thread

            var taskFactory = new TaskFactory();
            // Nothing keeps the returned task. The loop ends only through _stopRefreshLoop.
            taskFactory.StartNew(() =>
            {
                // The flag is tested only here, so a stop request takes effect after the current
                // pass, including its UI update and its sleep.
                while (!_stopRefreshLoop)
                {
                    var refreshedMessages = new List<ValidationMessageEntity>();
                    var validationMessage = new ValidationMessageEntity();
                    var pass = SecureStringHelper.ConvertSecureStringToString(UserPasswordForSharedFolder);
                    // A stored root message has priority over live validation. While one exists,
                    // the shares are not contacted.
                    var newRootFolderValidationMessage = Configuration.StoragePathsValidationConfiguration.RootFolderValidationMessage;

                    if (string.IsNullOrEmpty(newRootFolderValidationMessage))
                    {
                        // Validates the current values of all four paths with the current
                        // credentials. An empty or null result means success.
                        var message = _validationManager.ValidateSharedFoldersPath(UserNameForSharedFolder, pass, RootFolder, StaticContentRootFolder, ArchivedLogsRootFolder, AppsRootFolder);

                        // A failure is shown as an error that carries a link to the shared storage
                        // documentation.
                        if (!string.IsNullOrEmpty(message))
                        {
                            validationMessage.Message = message;
                            validationMessage.MessageType = MessageTypeEnum.Error;
                            var linkEntity = new ValidationMessageLinkEntity
                            {
                                LinkText = SharedPersistenceStorageDocumentationLinkText,
                                LinkUrl = SharedPersistenceStorageDocumentationLinkUri,
                                PreLinkText = SharedPersistenceStorageDocumentationPreLinkText
                            };
                            validationMessage.LinkEntity = linkEntity;
                            refreshedMessages.Add(validationMessage);
                        }
                        else
                        {
                            // Success shows the "folders ready" text with no link.
                            validationMessage.Message = SharedPersistenceStorageFoldersReadyText;
                            validationMessage.MessageType = MessageTypeEnum.Success;
                            refreshedMessages.Add(validationMessage);
                        }
                    }
                    else
                    {
                        // The stored root message is shown as an error on every pass until the
                        // RootFolder setter clears it.
                        validationMessage.Message = newRootFolderValidationMessage;
                        validationMessage.MessageType = MessageTypeEnum.Error;
                        var linkEntity = new ValidationMessageLinkEntity
                        {
                            LinkText = SharedPersistenceStorageDocumentationLinkText,
                            LinkUrl = SharedPersistenceStorageDocumentationLinkUri,
                            PreLinkText = SharedPersistenceStorageDocumentationPreLinkText
                        };
                        validationMessage.LinkEntity = linkEntity;
                        refreshedMessages.Add(validationMessage);
                    }

                    // Any message flagged as a loop stopper ends the loop after this pass, and
                    // SetValidationMessages then no longer re-enables Next.
                    if (refreshedMessages.Any(x => x.LoopKiller))
                    {
                        _stopRefreshLoop = true;
                    }

                    // Invoke is synchronous, so the task waits until the UI has applied the
                    // messages before it sleeps.
                    dispatcher.Invoke(() =>
                    {
                        SetValidationMessages(refreshedMessages);
                    });
                    // Waits one second, so validation runs about once per second plus the time the
                    // check itself takes.
                    System.Threading.Thread.Sleep(1000);
                }
            });
        }

        /// <summary>
        /// Rebuilds the message list shown on screen and enables or disables Next to match. Does
        /// nothing when the configuration is missing.
        /// </summary>
        private void SetValidationMessages(List<ValidationMessageEntity> messages)
        {
            if (Configuration == null)
            {
                return;
            }
            var hasError = false;
            // A new collection is assigned instead of clearing the old one, so bindings see the
            // property change.
            SharedPersistenceStorageItemViewModels = new ObservableCollection<SharedPersistenceStorageItemViewModel>();
            foreach (var validationMessageEntity in messages)
            {
                // Both Error and SoftError count as errors and disable Next.
                if (validationMessageEntity.MessageType == MessageTypeEnum.Error ||
                    validationMessageEntity.MessageType == MessageTypeEnum.SoftError)
                {
                    hasError = true;
                }
                SharedPersistenceStorageItemViewModels.Add(new SharedPersistenceStorageItemViewModel(FlowTools, validationMessageEntity));
            }
            // An empty message list is shown as a single success item with the "folders ready"
            // text.
            if (SharedPersistenceStorageItemViewModels.Count == 0)
            {
                SharedPersistenceStorageItemViewModels.Add(
                    new SharedPersistenceStorageItemViewModel(
                    FlowTools, new ValidationMessageEntity
                    {
                        MessageType = MessageTypeEnum.Success,
                        Message = SharedPersistenceStorageFoldersReadyText
                    }));
            }

            DisableEnableNextButton(hasError);

        }


        /// <summary>
        /// Only moves Next from Visible to Disabled on an error, or from Disabled to Visible
        /// without one. Any other current state is left alone.
        /// </summary>
        private void DisableEnableNextButton(bool nextDisabled)
        {
            if (Configuration == null)
            {
                return;
            }
            if (nextDisabled && Configuration.ButtonConfiguration.Next == VisibilityEnum.Visible)
            {
                Configuration.ButtonConfiguration.Next = VisibilityEnum.Disabled;
                MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
            }
            else if (!nextDisabled && Configuration.ButtonConfiguration.Next == VisibilityEnum.Disabled)
            {
                // Once the loop is stopping, a pass without errors no longer enables Next.
                if (!_stopRefreshLoop)
                {
                    Configuration.ButtonConfiguration.Next = VisibilityEnum.Visible;
                    MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
                }
            }
        }
        #endregion

        /// <summary>
        /// Leaving the screen stops the refresh loop after the pass already in progress.
        /// </summary>
        public override void NavigateActivityFinished()
        {
            _stopRefreshLoop = true;
        }
    }
}
