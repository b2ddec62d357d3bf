/*
 * Drives a folder-selection page of the setup UI. The chosen path is written through to the page
 * configuration's destination, and the user can pick a folder through the folder browse manager.
 * The configuration's path validation message is reported back through IDataErrorInfo.
 * InitializeViewModel must run first, because Configuration comes from the configuration the base
 * class stores there. Each change to SearchPath may clear a stale validation message and
 * re-evaluates the Next button. A button-config change is raised through MessageHelper only when
 * that button's state flips.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Media;

using GalaSoft.MvvmLight.Command;

using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common.Logic;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    [Export("BrowseViewModel")]
    public class BrowseViewModel : ButtonViewModel, IDataErrorInfo
    {
        /// <summary>
        /// Folder picker used by OpenFileDialog; the current destination is passed in as the
        /// starting folder.
        /// </summary>
        private readonly IFolderBrowseManager _folderBrowse;
        /// <summary>
        /// False right after InitializeViewModel and true after the first SearchPath assignment.
        /// Because InitializeViewModel itself assigns SearchPath, that first assignment keeps an
        /// existing validation message, and only later changes clear it.
        /// </summary>
        private bool _pathHasChanged;
        private readonly IUserManager _userManager;

        #region Properties
        /// <summary>
        /// The as-cast yields null when the stored configuration is of another type; the SearchPath
        /// setter and DisableEnableNextButton guard against that.
        /// </summary>
        public BrowseUiConfig Configuration => _configuration as BrowseUiConfig;

        public string SearchPath
        {
            get
            {
                return Get(() => SearchPath);
            }
            set
            {
                Set(() => SearchPath, value);

                // The write-through is skipped when the destination already holds the same value,
                // so re-assigning an equal path does not touch the configuration.
                if (Configuration != null && Configuration.Destination.Destination != SearchPath)
                {
                    Configuration.Destination.Destination = SearchPath;
                }

                // Only check validation if it has already been stopped due to a validation error, and
                // if the path has actually changed since instantiation. This prevents it from being
                // unable to move forward because of a validation error on an unchanged path (for example
                // when the path is copied from the PDSettings.xml into the browsing field on an upgrade.
                if (!string.IsNullOrEmpty(Configuration?.PathValidationMessage) && _pathHasChanged)
                {
                    ClearError();
                    // Update the validation display for the field
                    NotifyPropertyChanged("Path");
                }

                // Set after the check rather than before, so the initial copy made by
                // InitializeViewModel cannot clear the message.
                _pathHasChanged = true;

                // Runs after any clearing above, so a cleared message together with a non-empty
                // destination can re-enable Next.
                DisableEnableNextButton();
            }
        }

        public RelayCommand BrowseCommand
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

        public bool Enabled
        {
            get
            {
                return Get(() => Enabled);
            }

            set
            {
                Set(() => Enabled, value);
            }
        }

        public string Text
        {
            get
            {
                return Get(() => Text);
            }

            set
            {
                Set(() => Text, value);
            }
        }

        public string IconText
        {
            get
            {
                return Get(() => IconText);
            }
            set
            {
                Set(() => IconText, value);
            }
        }

        public string InstallationLocation
        {
            get
            {
                return Get(() => InstallationLocation);
            }
            set
            {
                Set(() => InstallationLocation, value);
            }
        }

        public SolidColorBrush ValidationBorderBrush
        {
            get
            {
                return Get(() => ValidationBorderBrush);
            }
            set
            {
                Set(() => ValidationBorderBrush, value);
            }
        }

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

        public string BrowseViewErrorText
        {
            get
            {
                return Get(() => BrowseViewErrorText);
            }
            set
            {
                Set(() => BrowseViewErrorText, value);
            }
        }

        public string BrowseViewInformationText
        {
            get
            {
                return Get(() => BrowseViewInformationText);
            }
            set
            {
                Set(() => BrowseViewInformationText, value);
            }
        }

        public Visibility InformationVisibility
        {
            get
            {
                return Get(() => InformationVisibility);
            }
            set
            {
                Set(() => InformationVisibility, value);
            }
        }
        #endregion

        #region ctor

        [ImportingConstructor]
        public BrowseViewModel(IFlowTools flowTools, IFolderBrowseManager folderBrowse, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
            _folderBrowse = folderBrowse;
            _userManager = flowTools.UserManager;
        }
        #endregion

        /// <summary>
        /// Order matters here. The base call comes first so that Configuration is available, and
        /// the flag is reset before SearchPath is assigned so the pre-filled path keeps its
        /// validation message.
        /// </summary>
        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);

            _pathHasChanged = false;

            SearchPath = Configuration.Destination.Destination;
            
            // The command can always execute.
            BrowseCommand = new RelayCommand(OpenFileDialog, () => true);

            Enabled = Configuration.Enabled;

            Text = Configuration.Title;

            InstallationLocation = Configuration.Text;

            IconText = Configuration.IconText;

            BrowseViewErrorText = Configuration.PathValidationMessage;

            // Example: a PathValidationMessage of "X" makes ErrorVisibility Visible, which then
            // forces InformationVisibility to Collapsed below.
            ErrorVisibility = string.IsNullOrEmpty(BrowseViewErrorText) ? Visibility.Collapsed : Visibility.Visible;

            // Information is shown only when there is information text and no error is visible.
            InformationVisibility = string.IsNullOrEmpty(BrowseViewInformationText) || ErrorVisibility == Visibility.Visible
                ? Visibility.Collapsed
                : Visibility.Visible;
        }

        private void OpenFileDialog()
        {
            var folder = _folderBrowse.Browse(Configuration.Destination.Destination);
            // A null or empty result from the picker leaves the current path unchanged.
            if (!string.IsNullOrEmpty(folder))
            {
                SearchPath = folder;
            }
        }

        #region IDataErrorInfo members
        /// <summary>
        /// Validation lookup for bindings. It resets Error and collapses the information text on
        /// every call. Only "SearchPath" can yield an error, taken from the configuration's
        /// validation message. Information is re-shown only for "SearchPath" when there is
        /// information text and no error. Any other name, or a null Configuration, returns an empty
        /// string.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                Error = string.Empty;

                InformationVisibility = Visibility.Collapsed;

                if (Configuration != null)
                {
                    switch (columnName)
                    {
                        case "SearchPath":
                        if (!string.IsNullOrEmpty(Configuration.PathValidationMessage))
                        {
                            Error = Configuration.PathValidationMessage;
                        }

                        if (!string.IsNullOrEmpty(BrowseViewInformationText))
                        {
                            if (string.IsNullOrEmpty(Error))
                                InformationVisibility = Visibility.Visible;
                        }

                        break;
                    }
                }

                return Error;
            }
        }

        public string Error { get; private set; }
        #endregion

        /// <summary>
        /// Emptying the shared message both hides the error and lets DisableEnableNextButton treat
        /// the path as valid.
        /// </summary>
        private void ClearError()
        {
            ErrorVisibility = Visibility.Collapsed;

            Configuration.PathValidationMessage = string.Empty;
        }

        /// <summary>
        /// Next is disabled while a validation message exists or the destination is empty, and
        /// enabled otherwise. The event is raised only on a transition. Example: Next is Enabled
        /// and the destination becomes empty, so Next is set to Disabled and the event is raised; a
        /// second empty value returns early.
        /// </summary>
        private void DisableEnableNextButton()
        {
            if (Configuration?.ButtonConfig == null) return;
            if (!string.IsNullOrEmpty(Configuration.PathValidationMessage) ||
                string.IsNullOrEmpty(Configuration.Destination.Destination))
            {
                if (Configuration.ButtonConfig.Next == VisibilityEnum.Disabled) return;
                Configuration.ButtonConfig.Next = VisibilityEnum.Disabled;
                MessageHelper.RaiseButtonConfigChanged(Configuration.ButtonConfig);
            }
            else
            {
                // Only Disabled is switched back to Enabled; any other Next value is left as it
                // is.
                if (Configuration.ButtonConfig.Next != VisibilityEnum.Disabled) return;
                Configuration.ButtonConfig.Next = VisibilityEnum.Enabled;
                MessageHelper.RaiseButtonConfigChanged(Configuration.ButtonConfig);
            }
        }
    }
}
