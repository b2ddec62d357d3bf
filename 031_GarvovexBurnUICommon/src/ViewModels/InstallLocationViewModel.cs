/*
 * View model for choosing an install folder, exported to the composition container under a string
 * contract name. InitializeViewModel copies the configured destination, enabled flag, texts and
 * validation message into bindable properties. Edits to SearchPath, typed or picked through the
 * browse command, are written back into the configuration's destination. Validation goes through
 * IDataErrorInfo: it reports the configuration's ready-made path validation message instead of
 * checking the path itself.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Localization;
using Garvovex.Burn.UI.Common.Logic;
using Garvovex.Burn.UI.Common.Properties;
using GalaSoft.MvvmLight.Command;
using static System.Windows.Visibility;
using Garvovex.Burn.Common.Enums;
using System.Windows.Media;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    [Export("InstallLocationViewModel")]
    public class InstallLocationViewModel : ButtonViewModel, IDataErrorInfo
    {
        /// <summary>
        /// Folder picker service injected by the container; used only by the browse command.
        /// </summary>
        readonly IFolderBrowseManager _folderBrowse;

        /// <summary>
        /// Null when the configuration is not an InstallLocationUIConfiguration;
        /// InitializeViewModel and OpenFileDialog then throw, while the SearchPath setter and the
        /// indexer check for null.
        /// </summary>
        public InstallLocationUIConfiguration Configuration => _configuration as InstallLocationUIConfiguration;

        #region Properties

        public string SearchPath
        {
            get { return Get(() => this.SearchPath); }
            // Keeps the configuration's destination in step with the text. It writes only when the
            // values differ, so the assignment during initialization, which copies the destination
            // itself, leaves the configuration untouched.
            set
            {
                Set(() => this.SearchPath, value);
                if (null != Configuration)
                {
                    if (Configuration.Destination.Destination != SearchPath)
                    {
                        Configuration.Destination.Destination = SearchPath;
                    }
                }
            }
        }

        public RelayCommand BrowseCommand
        {
            get { return Get(() => this.BrowseCommand); }
            set { Set(() => this.BrowseCommand, value); }
        }

        public bool Enabled
        {
            get { return Get(() => this.Enabled); }
            set { Set(() => this.Enabled, value); }
        }

        public string Text
        {
            get { return Get(() => this.Text); }
            set { Set(() => this.Text, value); }
        }

        public string InstallationLocation
        {
            get { return Get(() => this.InstallationLocation); }
            set { Set(() => this.InstallationLocation, value); }
        }

        public SolidColorBrush ValidationBorderBrush
        {
            get { return Get(() => this.ValidationBorderBrush); }
            set { Set(() => this.ValidationBorderBrush, value); }
        }

        public System.Windows.Visibility ErrorVisibility
        {
            get { return Get(() => this.ErrorVisibility); }
            set { Set(() => this.ErrorVisibility, value); }
        }

        public string InstallLocationViewErrorText
        {
            get { return Get(() => this.InstallLocationViewErrorText); }
            set { Set(() => this.InstallLocationViewErrorText, value); }
        }

        #endregion

        [ImportingConstructor]
        public InstallLocationViewModel(IFlowTools flowTools, IFolderBrowseManager folderBrowse, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
            this._folderBrowse = folderBrowse;
        }

        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);

            this.SearchPath = this.Configuration.Destination.Destination;
            // The browse command can always run; whether the control is usable is left to the
            // Enabled property.
            this.BrowseCommand = new RelayCommand(this.OpenFileDialog, () => true);
            this.Enabled = this.Configuration.Enabled;
            // The resource string is a format pattern; the product name fills its first
            // placeholder.
            this.Text = string.Format(ResourceHandler.GetStringResource("INSTALL_LOCATION_VIEW_TEXT"), Configuration.ProductConfiguration.ProductName);
            this.InstallationLocation = ResourceHandler.GetStringResource("INSTALL_LOCATION_VIEW_INSTALL_PATH");
            this.InstallLocationViewErrorText = Configuration.PathValidationMessage;
            // Hidden rather than Collapsed keeps the error area's space reserved, so the layout
            // does not shift when a message appears.
            this.ErrorVisibility = string.IsNullOrEmpty(this.InstallLocationViewErrorText) ? Hidden : Visible;
        }
        /// <summary>
        /// Opens the picker at the current destination. A null or empty result, as when the user
        /// picks nothing, leaves the path as it was.
        /// </summary>
        void OpenFileDialog()
        {
            var selectedPath = this._folderBrowse.Browse(this.Configuration.Destination.Destination);
            if (!String.IsNullOrEmpty(selectedPath))
            {
                this.SearchPath = selectedPath;
            }
        }

        /// <summary>
        /// Called with a property name; only SearchPath can get a message, and only when the
        /// configuration holds a non-empty validation message. Error is reset on every call, so it
        /// always holds the result of the last query, empty for any other name.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                Error = string.Empty;
                if (null != Configuration)
                {
                    if ("SearchPath" == columnName)
                    {
                        if (!string.IsNullOrEmpty(Configuration.PathValidationMessage))
                        {
                            Error = Configuration.PathValidationMessage;
                        }
                    }
                }
                return Error;
            }
        }

        public string Error { get; private set; }
    }
}
