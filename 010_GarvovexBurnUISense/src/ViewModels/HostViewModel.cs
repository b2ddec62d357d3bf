/*
 * Backs a view where the user types a host name or picks one from a list of host names supplied by
 * the configuration. Typing and list selection both end up in SelectedHostName, whose setter
 * writes the configuration and rejects loopback addresses, this machine's own IP addresses and the
 * name "localhost" by showing an error text. The list selection index is kept in step with the
 * typed name through a case-insensitive lookup. Next is shown only when a name is present and no
 * error text is set. InitializeViewModel must run first, because it sets the configuration that
 * Configuration reads.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;
using System.Collections.ObjectModel;
using System.Net;
using System.Windows;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common.ViewModels;
using Garvovex.Burn.Common.Extensions;
using Garvovex.Burn.Common.Enums;
using GalaSoft.MvvmLight.Command;


namespace Garvovex.Burn.UI.Sense.ViewModels
{
    [Export("HostViewModel")]
    public class HostViewModel : ButtonViewModel
    {
        private readonly IHostHelper _hostHelper;

        /// <summary>
        /// Holds only the HostName of each configured host entry and is the source that
        /// HostNamesSelectionIndex indexes into.
        /// </summary>
        public ObservableCollection<String> HostNames { get; private set; }


        #region properties

        public new HostViewUIConfiguration Configuration
        {
            get
            {
                return _configuration as HostViewUIConfiguration;
            }
        }

        public string Title
        {
            get { return Get(() => Title); }
            set { Set(() => Title, value); }
        }

        public string EnterHostNameText
        {
            get { return Get(() => EnterHostNameText); }
            set { Set(() => EnterHostNameText, value); }
        }

        public string SelectHostNameText
        {
            get { return Get(() => SelectHostNameText); }
            set { Set(() => SelectHostNameText, value); }
        }

        public string HostNameExplainationText
        {
            get { return Get(() => HostNameExplainationText); }
            set { Set(() => HostNameExplainationText, value); }
        }

        public string HostNameTextFormatTooltipHelpText
        {
            get { return Get(() => HostNameTextFormatTooltipHelpText); }
            set { Set(() => HostNameTextFormatTooltipHelpText, value); }
        }

        /// <summary>
        /// -1 means no list entry matches the current name; TryUpdateSelectedHostName ignores
        /// negative values.
        /// </summary>
        public int HostNamesSelectionIndex
        {
            get { return Get(() => HostNamesSelectionIndex); }
            set { Set(() => HostNamesSelectionIndex, value); }
        }

        public string SelectedHostName
        {
            get { return Get(() => SelectedHostName); }
            set
            {
                // Every assignment re-runs the forbidden-name check, so the error text always
                // matches the current name. The Next button is not updated here, so callers must
                // follow with DisableEnableNextButton.
                Set(() => SelectedHostName, value);
                if (Configuration != null)
                {
                    Configuration.SelectedHostName = SelectedHostName;

                    // Check for forbidden host names
                    this.CheckForbiddenHostnames();
                }
            }
        }

        public Visibility PredefinedValuesVisibility
        {
            get { return Get(() => PredefinedValuesVisibility); }
            set { Set(() => PredefinedValuesVisibility, value); }
        }

		public string HostViewErrorText
		{
			get { return Get(() => HostViewErrorText); }
			set { Set(() => HostViewErrorText, value); }
		}

		public Visibility ErrorVisibility
		{
			get { return Get(() => ErrorVisibility); }
			set { Set(() => ErrorVisibility, value); }
		}

        #endregion

        #region commands

        public RelayCommand SelectedHostNameTextChangedCommand { get; set; }
        public RelayCommand HostNamesSelectionChangedCommand { get; set; }

        #endregion


        [ImportingConstructor]
        public HostViewModel(IFlowTools flowTools, IMessageHelper messageHelper)
            : base(flowTools, messageHelper)
        {
            SelectedHostNameTextChangedCommand = new RelayCommand(SelectedHostNameTextChanged);
            HostNamesSelectionChangedCommand = new RelayCommand(HostNamesSelectionChanged);

            HostNames = new ObservableCollection<string>();

            // Supplies the local IP addresses that CheckForbiddenHostnames compares against.
            _hostHelper = flowTools.HostHelper;
        }


        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);

            // Fill strings
            this.Title = base.ResourceHandler.GetStringResource("HOST_VIEW_TITLE");
            this.EnterHostNameText = base.ResourceHandler.GetStringResource("HOST_VIEW_ENTER_HOST_NAME");
            this.SelectHostNameText = base.ResourceHandler.GetStringResource("HOST_VIEW_SELECT_HOST_NAME");
            this.HostNameExplainationText = base.ResourceHandler.GetStringResource("HOST_VIEW_HOST_NAME_EXPLAINATION_TEXT");
            this.HostNameTextFormatTooltipHelpText = base.ResourceHandler.GetStringResource("HOST_VIEW_HOST_NAME_TEXTFORMAT_TOOLTIP_HELP");

            // Fill machine names
            var hostNames = Configuration.HostNames;
            // When the configuration has no host list, the collection and
            // PredefinedValuesVisibility keep whatever values they already had.
            if (hostNames != null)
            {
                HostNames.Clear();
                // The collection is cleared and refilled rather than replaced, so bindings to the
                // same instance see the new items.
                HostNames.AddRange(hostNames.Select(x => x.HostName));

                // The list of predefined values is hidden when the configuration supplies an empty
                // list.
                PredefinedValuesVisibility = HostNames.Any() ? Visibility.Visible : Visibility.Collapsed;
            }

            // Fill selected host name
            SelectedHostName = Configuration.SelectedHostName;

            // Set selected item
            SetSelectedHostNameListEntry();

			// Error stuff
			ErrorVisibility = String.IsNullOrEmpty(HostViewErrorText) ? Visibility.Collapsed : Visibility.Visible;

			// Button logic
			this.DisableEnableNextButton();
        }


        private void HostNamesSelectionChanged()
        {
            TryUpdateSelectedHostName();
        }

        /// <summary>
        /// With no list selection (index -1) the typed name is kept, but the Next state is still
        /// refreshed.
        /// </summary>
        private void TryUpdateSelectedHostName()
        {
            if (HostNamesSelectionIndex >= 0)
            {
                SelectedHostName = HostNames[HostNamesSelectionIndex];
            }

            this.DisableEnableNextButton();
        }

        /// <summary>
        /// Runs on text edits: copies the current name into the configuration, moves the list
        /// selection to a matching entry, then refreshes Next.
        /// </summary>
        private void SelectedHostNameTextChanged()
        {
            if (Configuration != null)
            {
                Configuration.SelectedHostName = SelectedHostName;
            }

            SetSelectedHostNameListEntry();

            this.DisableEnableNextButton();
        }

        private void SetSelectedHostNameListEntry()
        {
            string hostNameString = null;

            if (HostNames != null)
            {
                // The comparison ignores case, so typing "HOST1" finds an entry stored as "host1".
                hostNameString = HostNames.FirstOrDefault(x => x.Equals(SelectedHostName, StringComparison.InvariantCultureIgnoreCase));
            }

            // No match, or an empty entry, clears the list selection.
            if (string.IsNullOrEmpty(hostNameString))
            {
                HostNamesSelectionIndex = -1;
                return;
            }

            // The spelling stored in the list is used here, so IndexOf finds it exactly even when
            // the typed case differs.
            int index = this.HostNames.IndexOf(hostNameString);
            HostNamesSelectionIndex = index;
        }

        private void DisableEnableNextButton()
        {
            // Without a configuration, message helper or button configuration, nothing can be
            // updated.
            if (Configuration == null ||
                MessageHelper == null ||
                Configuration.ButtonConfiguration == null)
            {
                return;
            }

            // For example an empty name, or "localhost" (which sets the error text), hides Next;
            // "server01" with no error text shows it.
            if (string.IsNullOrEmpty(SelectedHostName) ||
                !string.IsNullOrEmpty(HostViewErrorText))
            {
                this.Configuration.ButtonConfiguration.Next = VisibilityEnum.Hidden;
                MessageHelper.RaiseButtonConfigurationChanged(this.Configuration.ButtonConfiguration);
            }
            else
            {
                this.Configuration.ButtonConfiguration.Next = VisibilityEnum.Visible;
                MessageHelper.RaiseButtonConfigurationChanged(this.Configuration.ButtonConfiguration);
            }
        }

        /// <summary>
        /// The error is reset first, so replacing a rejected name with an acceptable one removes
        /// the old message.
        /// </summary>
        private void CheckForbiddenHostnames()
        {
            // Set to default
            ErrorVisibility = Visibility.Collapsed;
            HostViewErrorText = String.Empty;

            if (!String.IsNullOrEmpty(SelectedHostName))
            {
                IPAddress ip;
                if (IPAddress.TryParse(SelectedHostName, out ip))
                {
                    // Check for local ips
                    if (IPAddress.IsLoopback(ip) || _hostHelper.GetLocalIpAddresses().Contains(ip))
                    {
                        this.EnableErrorTextView();
                    }
                }
                else // assuming it is a hostname in that case
                {
                    // Check for name localhost
                    if (this.SelectedHostName.ToLower().Equals("localhost"))
                    {
                        this.EnableErrorTextView();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the text before showing it, so DisableEnableNextButton sees a non-empty error text
        /// and keeps Next hidden.
        /// </summary>
        private void EnableErrorTextView()
        {
            HostViewErrorText = this.ResourceHandler.GetStringResource("HOST_NAME_BLOCK_WARNING");
            ErrorVisibility = Visibility.Visible;
        }
    }
}
