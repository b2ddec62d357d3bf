/*
 * Backs a setup page for database listener settings: listen addresses, allowed IP ranges and a
 * maximum connection count, all held as strings. Each editable property copies its trimmed value
 * into the shared DatabaseListenerUIConfiguration, and the user's first edit clears that field's
 * stored validation message. InitializeViewModel must run before the properties are used, because
 * they all read Configuration. It loads the values, makes sure the host name is among the listen
 * addresses and builds the error banner. Whether an error text is present decides if Next is shown
 * or kept enabled but not visible, which is announced through MessageHelper.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Garvovex.Burn.Common.Interfaces.UI;
using Garvovex.Burn.UI.Common.ViewModels;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.UI.Sense.ViewModels
{
    /// <summary>
    /// Exported under a contract name for MEF, so a composer looks it up by this string rather than
    /// by type.
    /// </summary>
    [Export("DatabaseListenerViewModel")]
    public class DatabaseListenerViewModel : ButtonViewModel, IDataErrorInfo
    {
        /// <summary>
        /// Null until a configuration of this type has been supplied; the property setters use it
        /// without a check, so they rely on InitializeViewModel having run.
        /// </summary>
        public DatabaseListenerUIConfiguration Configuration => _configuration as DatabaseListenerUIConfiguration;

        // Texts

        public string ConfigureDbText { get; set; }

        public string ListenAddressesTitle { get; set; }
        public string ListenAddressesTooltipHelpText { get; set; }

        public string IpRangeTitle { get; set; }
        public string IpRangeTooltipHelpText { get; set; }

        public string DatabaseListenerViewTitleText { get; set; }
        public string DatabaseListenerExplainationText { get; set; }
        public string MaxConnectionsTitle { get; set; }
        public string MaxConnectionsTooltipHelpText { get; set; }

        public string AdvancedSettingsText { get; set; }

        public RelayCommand SetListenerSettingsCommand { get; set; }

        /// <summary>
        /// Changing the checkbox clears the listen address and IP range messages but leaves the max
        /// connections message in place.
        /// </summary>
        public bool AdvancedSettingsCheckboxChecked
        {
            get => Get(() => AdvancedSettingsCheckboxChecked);
            set
            {
                Set(() => AdvancedSettingsCheckboxChecked, value);

                // Returns before touching the configuration when it already holds this value, as
                // it does during InitializeViewModel; that is why InitializeViewModel calls
                // SetAdvancedVisibility itself.
                if (Configuration.AdvancedSettings == AdvancedSettingsCheckboxChecked)
                {
                    return;
                }

                Configuration.AdvancedSettings = AdvancedSettingsCheckboxChecked;

                Configuration.ListenAddressesValidationMessage = string.Empty;
                Configuration.IpRangeValidationMessage = string.Empty;

                // Hides the banner, and because ErrorText is now empty, ToggleNextButtonVisibility
                // shows Next.
                ClearError();

                SetAdvancedVisibility(AdvancedSettingsCheckboxChecked);
            }
        }

        private void SetAdvancedVisibility(bool advancedSettingsCheckboxChecked)
        {
            if (advancedSettingsCheckboxChecked)
            {
                AdvancedSettingsVisibility = Visibility.Visible;
            }
            else
            {
                AdvancedSettingsVisibility = Visibility.Collapsed;
            }
        }

        public string ListenAddresses
        {
            get => Get(() => ListenAddresses);
            set
            {
                Set(() => ListenAddresses, value);
                // The untrimmed input is compared with the stored trimmed value, so ' db01'
                // against 'db01' still counts as a change and is written again.
                if (Configuration.ListenAddresses == ListenAddresses)
                {
                    return;
                }

                Configuration.ListenAddresses = ListenAddresses.Trim();

                // A message is cleared only once, on the first edit after validation failed; later
                // edits find it empty and return here.
                if (string.IsNullOrEmpty(Configuration.ListenAddressesValidationMessage))
                {
                    return;
                }
                Configuration.ListenAddressesValidationMessage = string.Empty;
                ClearError();
            }
        }

        public string IpRange
        {
            get => Get(() => IpRange);
            set
            {
                Set(() => IpRange, value);
                if (Configuration.IpRange == IpRange)
                {
                    return;
                }

                Configuration.IpRange = IpRange.Trim();

                if (string.IsNullOrEmpty(Configuration.IpRangeValidationMessage))
                {
                    return;
                }
                Configuration.IpRangeValidationMessage = string.Empty;
                ClearError();
            }
        }

        public string MaxConnections
        {
            get => Get(() => MaxConnections);
            set
            {
                Set(() => MaxConnections, value);
                if (Configuration.MaxConnections == MaxConnections)
                {
                    return;
                }

                // Only trimming happens here, with no numeric check, so any text reaches the
                // configuration.
                Configuration.MaxConnections = MaxConnections.Trim();

                if (string.IsNullOrEmpty(Configuration.MaxConnectionsValidationMessage))
                {
                    return;
                }
                Configuration.MaxConnectionsValidationMessage = string.Empty;
                ClearError();
            }
        }

        public Visibility AdvancedSettingsVisibility
        {
            get => Get(() => AdvancedSettingsVisibility);
            set => Set(() => AdvancedSettingsVisibility, value);
        }

        public string ErrorText
        {
            get => Get(() => ErrorText);
            set => Set(() => ErrorText, value);
        }

        public Visibility ErrorVisibility
        {
            get => Get(() => ErrorVisibility);
            set => Set(() => ErrorVisibility, value);
        }

        [ImportingConstructor]
        public DatabaseListenerViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper) { }

        /// <summary>
        /// Base initialisation must come first, since it supplies _configuration before InitStrings
        /// and the property loads read Configuration.
        /// </summary>
        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);
            SetListenerSettingsCommand = new RelayCommand(PopulateListenerSettings);
            InitStrings();

            // The setter finds an equal configuration value and returns early, so visibility is
            // set explicitly on the next line.
            AdvancedSettingsCheckboxChecked = Configuration.AdvancedSettings;
            SetAdvancedVisibility(AdvancedSettingsCheckboxChecked);

            // Loading from the configuration hits each setter's equality check, so nothing is
            // written back and no messages are cleared.
            ListenAddresses = Configuration.ListenAddresses;

            IpRange = Configuration.IpRange;

            MaxConnections = Configuration.MaxConnections;

            if (string.IsNullOrEmpty(ListenAddresses))
            {
                ListenAddresses = Configuration.Hostname;
            }

            if (!ListenAddresses.Contains(Configuration.Hostname))
            {
                ListenAddresses = ListenAddresses + "," + Configuration.Hostname;
            }

            ErrorText = SetErrorText();

            // Hidden rather than Collapsed keeps the banner's layout space reserved.
            ErrorVisibility = string.IsNullOrEmpty(ErrorText) ? Visibility.Hidden : Visibility.Visible;

            ToggleNextButtonVisibility();
        }

        /// <summary>
        /// Fills in open defaults: listen on every address, accept every IPv4 and IPv6 range, and
        /// allow 100 connections. Checking the advanced box makes the fields visible. Each
        /// assignment goes through its setter, so the configuration is updated and pending messages
        /// for changed fields are cleared.
        /// </summary>
        private void PopulateListenerSettings()
        {
            if (_configuration == null)
            {
                return;
            }

            AdvancedSettingsCheckboxChecked = true;
            ListenAddresses = "*";
            IpRange = "0.0.0.0/0, ::0/0";
            MaxConnections = "100";
        }

        /// <summary>
        /// Writes and raises the change only when the Next state actually differs, so repeated
        /// calls send no duplicate notifications.
        /// </summary>
        private void ToggleNextButtonVisibility()
        {
            if (string.IsNullOrEmpty(ErrorText) && Configuration.ButtonConfiguration.Next != VisibilityEnum.Visible)
            {
                Configuration.ButtonConfiguration.Next = VisibilityEnum.Visible;
                MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
            }

            if (!string.IsNullOrEmpty(ErrorText) && Configuration.ButtonConfiguration.Next != VisibilityEnum.EnabledButNotVisible)
            {
                Configuration.ButtonConfiguration.Next = VisibilityEnum.EnabledButNotVisible;
                MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
            }
        }

        /// <summary>
        /// Takes the first non-empty message in field order, so at most one of the three appears in
        /// the banner even when several fields failed.
        /// </summary>
        private string SetErrorText()
        {
            if (!string.IsNullOrEmpty(Configuration?.ListenAddressesValidationMessage))
            {
                return Configuration.ListenAddressesValidationMessage;
            }

            if (!string.IsNullOrEmpty(Configuration?.IpRangeValidationMessage))
            {
                return Configuration.IpRangeValidationMessage;
            }

            if (!string.IsNullOrEmpty(Configuration?.MaxConnectionsValidationMessage))
            {
                return Configuration.MaxConnectionsValidationMessage;
            }

            return string.Empty;
        }

        private void InitStrings()
        {
            ConfigureDbText = ResourceHandler.GetStringResource("DB_LISTENER_VIEW_CONFIGURE_DB_TEXT");
            ListenAddressesTitle = ResourceHandler.GetStringResource("DB_LISTENER_VIEW_LISTEN_ADDRESSES_TITLE");
            ListenAddressesTooltipHelpText = ResourceHandler.GetStringResource("DB_LISTENER_VIEW_LISTEN_ADDRESSES_TOOLTIP");
            IpRangeTitle = ResourceHandler.GetStringResource("DB_LISTENER_VIEW_IP_RANGE_TITLE");
            IpRangeTooltipHelpText = ResourceHandler.GetStringResource("DB_LISTENER_VIEW_IP_RANGE_TOOLTIP");
            DatabaseListenerViewTitleText = ResourceHandler.GetStringResource("DB_LISTENER_VIEW_TITLE_TEXT");
            DatabaseListenerExplainationText = ResourceHandler.GetStringResource("DB_LISTENER_VIEW_EXPLAINATION_TEXT");
            MaxConnectionsTitle = ResourceHandler.GetStringResource("DB_LISTENER_VIEW_MAX_CONNECTIONS_TITLE");
            // The max connections tooltip is a format string that receives the product name.
            MaxConnectionsTooltipHelpText = string.Format(ResourceHandler.GetStringResource("DB_LISTENER_VIEW_MAX_CONNECTIONS_TOOLTIP"), Configuration.ProductConfiguration.ProductName);
            AdvancedSettingsText = ResourceHandler.GetStringResource("DB_LISTENER_ADVANCED_SETTINGS_TEXT");
        }

        #region Validate input

        /// <summary>
        /// This is the IDataErrorInfo lookup WPF makes per bound property name. It reports the
        /// message stored in the configuration for that field, and an empty string for any other
        /// name. Each lookup also overwrites Error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                Error = string.Empty;
                if (Configuration == null)
                {
                    return Error;
                }

                switch (columnName)
                {
                    case "ListenAddresses":
                        Error = !string.IsNullOrEmpty(Configuration.ListenAddressesValidationMessage) ? Configuration.ListenAddressesValidationMessage : string.Empty;
                        break;
                    case "IpRange":
                        Error = !string.IsNullOrEmpty(Configuration.IpRangeValidationMessage) ? Configuration.IpRangeValidationMessage : string.Empty;
                        break;
                    case "MaxConnections":
                        Error = !string.IsNullOrEmpty(Configuration.MaxConnectionsValidationMessage) ? Configuration.MaxConnectionsValidationMessage : string.Empty;
                        break;
                }

                return Error;
            }
        }

        public string Error { get; private set; }

        #endregion Validate input

        /// <summary>
        /// Resets the banner as a whole after one field's message is cleared, even if other fields
        /// still hold messages in the configuration.
        /// </summary>
        private void ClearError()
        {
            ErrorVisibility = Visibility.Hidden;
            ErrorText = string.Empty;
            ToggleNextButtonVisibility();
        }
    }
}
