using System.ComponentModel.Composition;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Sense.ViewModels
{
    [Export("LoggingChoiceViewModel")]
    public class LoggingChoiceViewModel : ButtonViewModel
    {
        public string LoggingTitleText { get; set; }
        public string LoggingExplanationText { get; set; }
        public string NewLocalLoggingButtonTitleText { get; set; }
        public string NewLocalLoggingButtonContentText { get; set; }
        public string ExistingLoggingButtonTitleText { get; set; }
        public string ExistingLoggingButtonContentText { get; set; }
        public string ConfigureLoggingText { get; set; }

        private void InitStrings(string productName)
        {
            LoggingTitleText = ResourceHandler.GetStringResource("CL_VIEWS_TITLE");
            // The explanation and new-local resources are format strings whose first placeholder
            // takes the product name.
            LoggingExplanationText = string.Format(ResourceHandler.GetStringResource("LOGGING_VIEW_EXPLANATION_TEXT"), productName);
            NewLocalLoggingButtonTitleText = ResourceHandler.GetStringResource("LOGGING_VIEW_NEW_LOCAL_TITLE_TEXT");
            NewLocalLoggingButtonContentText = string.Format(ResourceHandler.GetStringResource("LOGGING_VIEW_NEW_LOCAL_CONTENT_TEXT"), productName);
            ExistingLoggingButtonTitleText = ResourceHandler.GetStringResource("LOGGING_VIEW_EXISTING_TITLE_TEXT");
            ExistingLoggingButtonContentText = ResourceHandler.GetStringResource("LOGGING_VIEW_EXISTING_CONTENT_TEXT");
            ConfigureLoggingText = ResourceHandler.GetStringResource("LOGGING_VIEW_CONFIGURE_LOGGING_TEXT");
        }

        public LoggingDatabaseUIConfiguration Configuration => _configuration as LoggingDatabaseUIConfiguration;

        #region Properties
        /// <summary>
        /// Visibility of NewLocal button
        /// </summary>
        public Visibility NewLocalIsVisible
        {
            get { return Get(() => NewLocalIsVisible); }
            set { Set(() => NewLocalIsVisible, value); }
        }

        /// <summary>
        /// Enabled state of NewLocal button
        /// </summary>
        public bool NewLocalEnabled
        {
            get { return Get(() => NewLocalEnabled); }
            set { Set(() => NewLocalEnabled, value); }
        }

        /// <summary>
        /// Whether logging is to be configured
        /// </summary>
        public bool SetUpLogging
        {
            get { return Get(() => SetUpLogging); }
            set
            {
                Set(() => SetUpLogging, value);
                // The configuration is written before the button is changed, so it already holds
                // the new value when the change is raised.
                Configuration.ConfigureLogging = value;
                // With logging to be configured, Next becomes Close; otherwise it goes back to
                // Configurable.
                if (SetUpLogging)
                {
                    Configuration.ButtonConfiguration.Next = VisibilityEnum.Close;
                    MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
                }
                else
                {
                    Configuration.ButtonConfiguration.Next = VisibilityEnum.Configurable;
                    MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
                }
            }
        }
        #endregion

        #region Property Defaults
        /// <summary>
        /// Commands for New Local logging chosen.
        /// </summary>
        public RelayCommand NewLocalLoggingCommand { get; set; }

        /// <summary>
        /// Commands for existing logging chosen.
        /// </summary>
        public RelayCommand ExistingLoggingCommand { get; set; }

        /// <summary>
        /// Commands to uncheck logging checkbox
        /// </summary>
        public RelayCommand UncheckLoggingCommand { get; set; }
        #endregion

        #region Constructor
            
        [ImportingConstructor]
        public LoggingChoiceViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
            NewLocalLoggingCommand = new RelayCommand(HandleNewLocalLogging);
            ExistingLoggingCommand = new RelayCommand(HandleExistingLogging);
            
        }
        #endregion

        /// <summary>
        /// Handles the logic for what happens when the use chooses to use an existing database logging setup
        /// </summary>
        private void HandleExistingLogging()
        {
            if (Configuration == null) return;
            Configuration.UseExistingDatabase = true;

            NavigateToNext();
        }

        /// <summary>
        /// Handles the logic for what happens when the use chooses to setup a new local database logging setup
        /// </summary>
        private void HandleNewLocalLogging()
        {
            if (Configuration == null) return;
            Configuration.UseExistingDatabase = false;

            NavigateToNext();
        }

        /// <summary>
        /// Buttons are disabled before navigating, so another click cannot start a second
        /// navigation.
        /// </summary>
        private void NavigateToNext()
        {
            FlowTools.NavigationManager.DisableButtons();
            MessageHelper.RaiseNavigateTo(ButtonEnum.Next);   
        }
        
        #region Implementation

            /// <summary>
            /// Used for basic initialization of the ViewModel
            /// </summary>
            /// <param name="configuration">View configuration</param>
            public override void InitializeViewModel(IUiConfig configuration)
            {
                base.InitializeViewModel(configuration);
                InitStrings(Configuration.ProductConfiguration.ProductName);
                // Without a local database the new-local button is both collapsed and disabled.
                NewLocalIsVisible = Configuration.CanUseLocalDb ? Visibility.Visible : Visibility.Collapsed;
                NewLocalEnabled = Configuration.CanUseLocalDb;
                // Goes through the setter, so opening the view writes the flag back and raises a
                // button change.
                SetUpLogging = Configuration.ConfigureLogging;
                // Created here rather than in the constructor, so it is null until the view model
                // is initialized.
                UncheckLoggingCommand = new RelayCommand(UncheckLogging);
            }

            /// <summary>
            /// Sets the enabled state of the checkbox to ensure it is easy to go back and change. The checkbox itself only sets things on.
            /// </summary>
            private void UncheckLogging()
            {
                if (Configuration != null)
                {
                    SetUpLogging = false;
                }
                
            }
        #endregion
            
    }
}
