/*
 * Backs the install failure and exit screen. InitializeViewModel copies the error type from the
 * configuration's progress results, loads the link text, builds the three link commands and picks
 * the information message. The ErrorTypeText getter maps that error type to a localized title and,
 * each time it is read, also sets ErrorTypeTextForeground to gray or red. The brush therefore only
 * matches the current error type once the title has been read. The link opens the folder given for
 * the setup log file through a shell execute call.
 */
using System;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    /// <summary>
    /// MEF resolves this class by the contract name "InstallFailedViewModel", which differs from
    /// the class name, so importers must use this string.
    /// </summary>
    [Export("InstallFailedViewModel")]
    public class InstallFailureViewModel : GeneralInformationViewModel
    { 
        /// <summary>
        /// The 'as' cast yields null unless the configuration passed to InitializeViewModel is a
        /// FailureUiConfig, and InitializeViewModel and LinkAction dereference it without a check.
        /// </summary>
        public FailureUiConfig Config { get { return _configuration as FailureUiConfig; } }

        public string ErrorTypeText
        {
            get
            {
                // Both brushes are parsed again from their hex strings on every read of
                // ErrorTypeText.
                var errorBrush = GetBrushFromHex("#E64E4E"); //Value from style definitions <general> colour_error
                const string hex = "#595959"; // Value from GeneralResources.xaml Grayscale 50% Used for success and cancel exit
                var grayBrush = GetBrushFromHex(hex);

                switch (ErrorType)
                {
                    // A user cancel gets an empty title in gray, so no heading text is shown for
                    // it.
                    case BootstrapperApplicationErrorTypes.UserCanceled:
                        ErrorTypeTextForeground = grayBrush;
                        return string.Empty;
                    // Ok, Unknown and Version all fall back to the same undefined-error title in
                    // red.
                    case BootstrapperApplicationErrorTypes.Ok:
                    case BootstrapperApplicationErrorTypes.Unknown:
                        ErrorTypeTextForeground = errorBrush;
                        return ResourceHandler.GetStringResource("ERRORTYPES_TITLE_UNDEFINED");
                    case BootstrapperApplicationErrorTypes.Child:
                        ErrorTypeTextForeground = errorBrush;
                        return ResourceHandler.GetStringResource("ERRORTYPES_TITLE_ENVIRONMENT");
                    case BootstrapperApplicationErrorTypes.ConfigurationEvent:
                        ErrorTypeTextForeground = errorBrush;
                        return ResourceHandler
                            .GetStringResource("ERRORTYPES_TITLE_CONFIGURATIONUI");
                    case BootstrapperApplicationErrorTypes.Version:
                        ErrorTypeTextForeground = errorBrush;
                        return ResourceHandler.GetStringResource("ERRORTYPES_TITLE_UNDEFINED");
                    // Success and UserExit are non-error exits, so they use the gray brush like
                    // UserCanceled.
                    case BootstrapperApplicationErrorTypes.Success:
                        ErrorTypeTextForeground = grayBrush;
                        return ResourceHandler.GetStringResource("ERRORTYPES_TITLE_SUCCESS");
                    case BootstrapperApplicationErrorTypes.UserExit:
                        ErrorTypeTextForeground = grayBrush;
                        return ResourceHandler.GetStringResource("ERRORTYPES_TITLE_USEREXIT");
                    case BootstrapperApplicationErrorTypes.Download:
                        ErrorTypeTextForeground = errorBrush;
                        return FlowTools.ResourceHandler.GetStringResource("ERRORTYPES_TITLE_DOWNLOAD_ERROR");
                    default:
                        // Any enum value without a case here throws, so a new error type needs its
                        // own case before this screen can show it.
                        throw new System.ArgumentOutOfRangeException();
                }
            }
        }

        public Brush ErrorTypeTextForeground
        {
            get { return Get(() => ErrorTypeTextForeground); }
            set { Set(() => ErrorTypeTextForeground, value); }
        }

        public BootstrapperApplicationErrorTypes ErrorType
        {
            get { return Get(() => ErrorType); }
            set { Set(() => ErrorType, value); }
        }

        public string LinkText
        {
            get { return Get(() => LinkText); }
            set { Set(() => LinkText, value); }
        }

        public RelayCommand LinkClick { get; set; }
        public RelayCommand LinkHover { get; set; }
        public RelayCommand LinkNormal { get; set; }

        /// <summary>
        /// Mouse.OverrideCursor applies to the whole application until it is reset, so LinkNormal
        /// must run when the pointer leaves the link or the hand cursor stays.
        /// </summary>
        private void LinkSetHandCursor()
        {
            Mouse.OverrideCursor = Cursors.Hand;
        }

        private void LinkSetNormalCursor()
        {
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        public void LinkAction()
        {
            // The folder that GetFolder returns for the configured setup log path is handed to
            // shell execute, so the system opens that folder in a normal window.
            var path = FlowTools.FileSystemManager.GetFolder(Config.SetupLogFile);
            FlowTools.SystemDependencyManager.StartShellExecuteProcess(path, ProcessWindowStyle.Normal, true);
        }

        [ImportingConstructor]
        public InstallFailureViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
            
        }

        /// <summary>
        /// The base call must come first because it stores the configuration that the Config
        /// property casts, and every later line reads Config.
        /// </summary>
        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);

            ErrorType = Config.ProgressResults.ErrorType;
            LinkText = ResourceHandler.GetStringResource("FAILURE_VIEW_LINKTEXT");
            // Each command's can-execute delegate returns true, so the link is never disabled.
            LinkClick = new RelayCommand(LinkAction, () => true);
            LinkHover = new RelayCommand(LinkSetHandCursor, () => true);
            LinkNormal = new RelayCommand(LinkSetNormalCursor, () => true);

            // This runs last so that it can overwrite whatever Information the base initialization
            // left.
            SetInformationMessage();
        }

        private void SetInformationMessage()
        {
            // A non-empty error message from the progress results takes priority. Otherwise the
            // configured Information is used, and if both are null or empty the existing
            // Information is kept.
            if (string.IsNullOrEmpty(Config.ProgressResults.ErrorMessage))
            {
                if (!String.IsNullOrEmpty(Config.Information))
                {
                    Information = Config.Information;
                }
            }
            else
            {
                Information = Config.ProgressResults.ErrorMessage;
            }
        }

        /// <summary>
        /// BrushConverter parses a "#RRGGBB" string into a brush; the cast assumes the converter
        /// returns a Brush for these fixed inputs.
        /// </summary>
        private static Brush GetBrushFromHex(string hex)
        {
            var converter = new BrushConverter();
            return (Brush)converter.ConvertFrom(hex);
        }
    }
}
