/*
 * Drives the license page. The accept checkbox is written into the configuration and broadcast
 * over the MVVM Light messenger, which tells listeners whether the flow may proceed.
 * InitializeViewModel loads the language list, the texts and the license file path from the
 * configuration. It then raises LicensePathEvent so subscribers can read LicenseAgreementPath.
 * Printing reads that RTF file, converts it to plain text and sends it to the printer manager;
 * failures end in a logged error and a dialog.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Extensions;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Messaging;
using Garvovex.Burn.UI.Common.Logic;

using LogLevel = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    [Export("LicenseAgreementViewModel")]
    public class LicenseAgreementViewModel : ButtonViewModel
    {
        private readonly IPrinterManager _printerManager;
        private readonly IMessageWindowHelper _messageWindowHelper;

        private const string ENGLISH = "English";

        /// <summary>
        /// Raised with a null sender and null arguments once LicenseAgreementPath has been set.
        /// </summary>
        public EventHandler<EventArgs> LicensePathEvent;
        public LicenseAgreementUiConfig Configuration => _configuration as LicenseAgreementUiConfig;

        #region Properties
        /// <summary>
        /// Every assignment, including the false one in the constructor, sends an
        /// AvailableToProceedMessage carrying the new value. The value is stored in Configuration
        /// only once a configuration exists.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return Get(() => IsChecked);
            }
            set
            {
                Set(() => IsChecked, value);

                if (Configuration != null)
                {
                    Configuration.Accepted = IsChecked;
                }

                Messenger.Default.Send(new AvailableToProceedMessage {IsEnabled = IsChecked});
            }
        }

        public string SelectedLanguage
        {
            get
            {
                return Get(() => SelectedLanguage);
            }
            set
            {
                Set(() => SelectedLanguage, value);
            }
        }

        public string AcceptCheckboxText
        {
            get
            {
                return Get(() => AcceptCheckboxText);
            }
            set
            {
                Set(() => AcceptCheckboxText, value);
            }
        }

        public string TitleText
        {
            get
            {
                return Get(() => TitleText);
            }
            set
            {
                Set(() => TitleText, value);
            }
        }

        public string LicenseTextBoxText
        {
            get
            {
                return Get(() => LicenseTextBoxText);
            }
            set
            {
                Set(() => LicenseTextBoxText, value);
            }
        }

        public RelayCommand PrintCommand { get; set; }

        public ObservableCollection<string> Languages { get; private set; }

        public string LicenseAgreementPath { get; set; }
        #endregion

        #region ctor
        [ImportingConstructor]
        public LicenseAgreementViewModel(IFlowTools flowTools, IMessageHelper messageHelper, IPrinterManager printerManager, IMessageWindowHelper messageWindowHelper) :
            base(flowTools, messageHelper)
        {
            _printerManager = printerManager;
            _messageWindowHelper = messageWindowHelper;

            Languages = new ObservableCollection<string>();
            IsChecked = false;

            PrintCommand = new RelayCommand(PrintLicense, () => true);
        }
        #endregion

        /// <summary>
        /// The file is parsed as RTF by a WinForms RichTextBox, and only its plain Text is printed.
        /// Any exception is logged and reported in a dialog, whether from a missing file, invalid
        /// RTF or the printer.
        /// </summary>
        private void PrintLicense()
        {
            try
            {
                var rtbToPrint = new RichTextBox {Rtf = File.ReadAllText(LicenseAgreementPath)};
                _printerManager.Print(rtbToPrint.Text);
            }
            catch (Exception ex)
            {
                var warning = string.Format(CultureInfo.InvariantCulture,
                    "Error while trying to print the ULA: {0}", ex.Message);
                Logger.AppendToLog(warning, LogLevel.Error);
                _messageWindowHelper.ShowDialog(ResourceHandler.GetStringResource("LICENSE_VIEW_PRINT_ERROR_TITLE"), ResourceHandler.GetStringResource("LICENSE_VIEW_PRINT_ERROR_MESSAGE"));
            }
        }

        #region Overrides
        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);

            Languages.Add(ENGLISH);
            // English is the only entry added here, so it becomes the selection.
            SelectedLanguage = Languages.FirstOrDefault();

            // Restores a previous acceptance and re-broadcasts whether the flow may proceed.
            IsChecked = Configuration.Accepted;

            AcceptCheckboxText = ResourceHandler.GetStringResource("LICENSE_VIEW_ACCEPT_CHECKBOX");
            
            TitleText = ResourceHandler.GetStringResource("LICENSE_VIEW_TITLE_TEXT");
            
            LicenseTextBoxText = FlowTools.ResourceHandler.GetStringResource("LICENSE_AGREEMENT");

            // The path is assigned before the event is raised so handlers can read it.
            LicenseAgreementPath = Configuration.LicenseAgreementPath;
            LicensePathEvent.SafeRaise(null, null);
        }
        #endregion
    }
}
