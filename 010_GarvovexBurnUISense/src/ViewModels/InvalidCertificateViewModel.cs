/*
 * Drives a setup page that lists certificate validation results and lets the user choose to remove
 * invalid certificates. InitializeViewModel creates a CertificateValidator, fills the labels and
 * starts a background loop. The loop revalidates once a second and hands each result list to the
 * UI thread, where SetValidationMessages rebuilds the bound list and enables or disables Next. The
 * removal checkbox writes its remove flags into the shared configuration. NavigateActivityFinished
 * removes the certificates, records the outcome in the removed flags and stops the loop.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Garvovex.Burn.Common;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Sense.Helpers;
using Garvovex.Burn.Common.Sense.Interfaces;
using Garvovex.Burn.Common.Helpers;
using Garvovex.Burn.UI.Sense.ViewModels.ItemControl;

namespace Garvovex.Burn.UI.Sense.ViewModels
{
    /// <summary>
    /// MEF exports this view model under this contract name, so it is looked up by that string.
    /// </summary>
    [Export("InvalidCertificateViewModel")]
    public class InvalidCertificateViewModel : Garvovex.Burn.UI.Common.ViewModels.ButtonViewModel
    {
        /// <summary>
        /// Null until InitializeViewModel creates it, and the refresh loop calls it on every pass,
        /// so the loop must not start earlier.
        /// </summary>
        private ICertificateValidator _certificateValidator;
        private readonly IFlowTools _flowTools;
        /// <summary>
        /// Shared by two threads: the background loop reads it on each pass, and both the loop and
        /// NavigateActivityFinished set it to end the loop.
        /// </summary>
        private bool _stopRefreshLoop;

        /// <summary>
        /// The 'as' cast yields null when the base configuration is another type; only
        /// SetValidationMessages and DisableEnableNextButton guard against that.
        /// </summary>
        public InvalidCertificateUIConfiguration Configuration => _configuration as InvalidCertificateUIConfiguration;

        #region Properties

        public bool RemoveCertificateChecked
        {
            get { return Get(() => RemoveCertificateChecked); }
            set
            {
                Set(() => RemoveCertificateChecked, value);
                Configuration.RemoveRootCertificate = value;
                // For a central repository role only the root flag follows the checkbox; any other
                // role also sets the client flag to the same value.
                if (!Configuration.ExistingSetup.RepositoryRoleIsCentral)
                {
                    
                    Configuration.RemoveClientCertificate = value;
                }
                // A new choice hides any earlier 'could not be removed' error until the page is
                // initialized again.
                ErrorVisibility = Visibility.Collapsed;
            }
        }

        public Visibility ErrorVisibility
        {
            get { return Get(() => ErrorVisibility); }
            set { Set(() => ErrorVisibility, value); }
        }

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

        public string NodeInformation
        {
            get { return Get(() => NodeInformation); }
            set { Set(() => NodeInformation, value); }
        }

        public string InformationReleaseNotes
        {
            get { return Get(() => InformationReleaseNotes); }
            set { Set(() => InformationReleaseNotes, value); }
        }

        public string RemoveCertificateCheckBoxText
        {
            get { return Get(() => RemoveCertificateCheckBoxText); }
            set { Set(() => RemoveCertificateCheckBoxText, value); }
        }

        public string ErrorText
        {
            get { return Get(() => ErrorText); }
            set { Set(() => ErrorText, value); }
        }

        /// <summary>
        /// Sets the View Model property for the invalid certificates list
        /// </summary>
        /// <returns>Observable collection of invalid certificate item view models</returns>
        public ObservableCollection<InvalidCertificateItemViewModel> InvalidCertificateItemViewModels
        {
            get { return Get(() => InvalidCertificateItemViewModels); }
            set { Set(() => InvalidCertificateItemViewModels, value); }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// MEF builds the instance through this constructor and supplies both services.
        /// </summary>
        [ImportingConstructor]
        public InvalidCertificateViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
            _flowTools = flowTools;
        }
        #endregion
        #region Implmentation

        /// <summary>
        /// This method initializes the view model with the view configuration and sets the text for text fields.
        /// </summary>
        /// <param name="configuration">view configuration</param>
        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);
            // The role flag is passed here, so the validator targets central or non-central
            // certificates for the life of the page.
            _certificateValidator = new CertificateValidator(_flowTools, Configuration.ExistingSetup.RepositoryRoleIsCentral);

            SetTextLabels();
            //Collapse the error - will be visible if validation message entities can not be fixed.
            if (Configuration.RootCertificateRemoved && Configuration.ClientCertificateRemoved)
            {
                ErrorVisibility = Visibility.Collapsed;
            }
            else
            {
                // The error stays visible unless both removed flags are already true, for example
                // after an earlier removal on this page succeeded.
                ErrorVisibility = Visibility.Visible;
            }
            // The loop starts last, because it needs the validator and the Configuration that
            // exist from this point on.
            StartRefreshPage();
        }
        
        /// <summary>
        /// Sets the text labels for the view.
        /// </summary>
        private void SetTextLabels()
        {
            Title = FlowTools.ResourceHandler.GetStringResource("INVALID_CERTIFICATE_VIEW_TITLE");
            Information = FlowTools.ResourceHandler.GetStringResource("INVALID_CERTIFICATE_VIEW_INFORMATION");
            ErrorText = FlowTools.ResourceHandler.GetStringResource("INVALID_CERTIFICATE_COULD_NOT_BE_REMOVED_TEXT");
            RemoveCertificateCheckBoxText = FlowTools.ResourceHandler.GetStringResource("INVALID_CERTIFICATE_VIEW_REMOVE_CERTIFICATE_CHECKBOX_TEXT");
            // The central text is the default and is replaced below when the repository role is
            // not central.
            NodeInformation = FlowTools.ResourceHandler.GetStringResource("INVALID_CERTIFICATE_CENTRAL_NODE_IDENTIFIED_TEXT");
            if (!Configuration.ExistingSetup.RepositoryRoleIsCentral)
            {
                NodeInformation = FlowTools.ResourceHandler.GetStringResource("INVALID_CERTIFICATE_RIM_NODE_IDENTIFIED_TEXT");
            }
            InformationReleaseNotes = ResourceHandler.GetStringResource("INVALID_CERTIFICATE_RELEASE_NOTES_INFO_TEXT");
        }

        /// <summary>
        /// Check if Certificates are valid	
        /// </summary>
        private void StartRefreshPage()
        {
            _stopRefreshLoop = false;
            // The dispatcher is captured here, on the initializing thread; read inside the task it
            // would belong to the pool thread and could not update bound properties.
            var uiScheduler = Dispatcher.CurrentDispatcher;
            var taskFactory = new TaskFactory();
            taskFactory.StartNew(() =>
            {
                while (!_stopRefreshLoop)
                {
                    var refreshedMessages = _certificateValidator.ValidateSelneTroRootCertificates();

                    // A LoopKiller message still reaches the UI below and the sleep still runs;
                    // the while check then ends the loop.
                    if (refreshedMessages.Any(x=>x.LoopKiller))
                    {
                        _stopRefreshLoop = true;
                    }
                    // Invoke blocks the worker until the list is rebuilt, so passes never overlap
                    // and each one is shown before the one-second wait.
                    uiScheduler.Invoke(new Action(() =>
                    {
                        SetValidationMessages(refreshedMessages);
                    }));
                    Thread.Sleep(1000);
                }
            });
        }

        /// <summary>
        /// Sets the validation messages shown in the view.
        /// </summary>
        /// <param name="messages">List of messages.</param>
        /// <remarks>Adds the list of messages in a Collection of View Model property bound in the view.</remarks>
        private void SetValidationMessages(List<ValidationMessageEntity> messages)
        {
            if (Configuration == null) return;
            //Invalid, will not throw error in the Upgrade views - No movement to next view if invalid certificates can not be removed.
            bool nextDisabled = false;
            // A new collection is assigned each pass instead of clearing the old one, so the
            // binding gets a complete replacement list.
            InvalidCertificateItemViewModels = new ObservableCollection<InvalidCertificateItemViewModel>();
            foreach (var msg in messages)
            {
                // Only this exit code blocks Next; other messages are listed but leave it enabled.
                if (msg.ExitCode == ExitCodes.CertificateValidationInValidCert)
                {
                    nextDisabled = true;
                }
                InvalidCertificateItemViewModels.Add(new InvalidCertificateItemViewModel(FlowTools, msg));
            }
            //Valid messages - No Error during execution of install as certificate should be removed, once removed view will move to next.
            if (RemoveCertificateChecked)
            {
                //nothing to remove.
                if (InvalidCertificateItemViewModels.Count == 0)
                {
                    // With the checkbox set, both remove flags follow whether any message was
                    // listed: none gives false, one or more gives true, whatever the repository
                    // role.
                    Configuration.RemoveClientCertificate = false;
                    Configuration.RemoveRootCertificate = false;
                }
                else
                {
                    Configuration.RemoveClientCertificate = true;
                    Configuration.RemoveRootCertificate = true;
                }
                
                // This ready message is added whenever the box is checked, so the count check
                // further down can only succeed when the box is unchecked.
                InvalidCertificateItemViewModels.Add(new InvalidCertificateItemViewModel(FlowTools, new ValidationMessageEntity
                    {
                        MessageType = MessageTypeEnum.Valid,
                        Message = FlowTools.ResourceHandler.GetStringResource("INVALID_CERTIFICATE_VIEW_INSTALLATION_READY_MESSAGE")
                    }));
                // Checking the box overrides blocking messages. Example: an invalid-certificate
                // message alone disables Next, but with the box checked the same pass lists it
                // plus the ready message and enables Next.
                nextDisabled = false;
            }

            // Reached only when the box is unchecked and validation returned nothing, so the page
            // shows a single ready message.
            if (InvalidCertificateItemViewModels.Count == 0 )
            {
                Configuration.RemoveRootCertificate = false;
                InvalidCertificateItemViewModels.Add(new InvalidCertificateItemViewModel(FlowTools, new ValidationMessageEntity
                {
                    MessageType = MessageTypeEnum.Valid,
                    Message = FlowTools.ResourceHandler.GetStringResource("INVALID_CERTIFICATE_VIEW_INSTALLATION_READY_MESSAGE")
                }));
                nextDisabled = false;
            }
            
            DisableEnableNextButton(nextDisabled);
        }

        /// <summary>
        /// Disables/Enables the Next button capability depending on certificate validity.
        /// </summary>
        /// <param name="nextDisabled">Invalid certificates are present or not that can not be removed.</param>
        /// <remarks>Invalid and un altered certificates</remarks>
        private void DisableEnableNextButton(bool nextDisabled)
        {
            if (Configuration == null) return;
            // Only the Configurable and Disabled states are switched; Next in any other state is
            // left alone. The change event is raised only when the state actually changes, so the
            // loop does not fire it every second.
            if (nextDisabled && Configuration.ButtonConfiguration.Next == VisibilityEnum.Configurable)
            {
                Configuration.ButtonConfiguration.Next = VisibilityEnum.Disabled;
                MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
            }
            else if (!nextDisabled && Configuration.ButtonConfiguration.Next == VisibilityEnum.Disabled)
            {
                Configuration.ButtonConfiguration.Next = VisibilityEnum.Configurable;
                MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
            }
        }

        /// <summary>
        /// Setting of state for view leaving status(cancel) or continuing to next status (next).
        /// </summary>
        public override void NavigateActivityFinished()
        {
            // Removal runs before the stop flag is set, so one more validation pass may still run
            // and show the state after removal.
            RemoveCertificates(Configuration.ExistingSetup.RepositoryRoleIsCentral);

            _stopRefreshLoop = true;
        }

        /// <summary>
        /// Removes the invalid certificates after the select has been checked to remove the certificate.
        /// </summary>
        /// <param name="repositoryRoleIsCentral">True if the repository role of the existing setup is central.</param>
        private void RemoveCertificates(bool repositoryRoleIsCentral)
        {
            // Nothing is removed and no removed flag changes unless the checkbox is set.
            if (RemoveCertificateChecked)
            {
                var messages = new List<ValidationMessageEntity>();
                if (Configuration.ValidationMessageEntities.Any())
                {
                    // The stored ValidationMessageEntities are scanned, not the loop's latest
                    // results, and removal is called once for each invalid-certificate message.
                    foreach (var message in Configuration.ValidationMessageEntities)
                    {
                        if (message.ExitCode == ExitCodes.CertificateValidationInValidCert)
                        {
                            if (repositoryRoleIsCentral)
                            {
                                // Both branches pass the Central certificate type; the boolean is
                                // false for a central role and true otherwise.
                                messages = _certificateValidator.RemoveSelneTroCertificates(
                                    SelneTro.Communication.Security.Certificates.CertType.Central, false);
                            }
                            else
                            {
                                messages = _certificateValidator.RemoveSelneTroCertificates(
                                    SelneTro.Communication.Security.Certificates.CertType.Central, true);
                            }

                            // A failed message in the list clears both removed flags, and a later
                            // valid one does not set them again.
                            var removalFailed = false;
                            // Example: results Valid, Error, Valid set both flags true, then
                            // false, and they stay false. An empty result list leaves both flags
                            // as they were.
                            foreach (var validationMessageEntity in messages)
                            {
                                if (validationMessageEntity.MessageType == MessageTypeEnum.Valid && !removalFailed)
                                {
                                    Configuration.ClientCertificateRemoved = true;
                                    Configuration.RootCertificateRemoved = true;
                                }
                                else
                                {
                                    removalFailed = true;
                                    Configuration.ClientCertificateRemoved = false;
                                    Configuration.RootCertificateRemoved = false;
                                }
                            }
                            
                        }
                    }
                }
                
                
            }
        }
        #endregion

    }
}
