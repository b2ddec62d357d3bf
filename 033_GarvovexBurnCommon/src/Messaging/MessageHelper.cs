/*
 * Acts as an event hub exported through MEF as IMessageHelper: UI code subscribes to the events,
 * and installer code calls the matching Raise methods. Each Raise method wraps its arguments in an
 * event-args object and fires the event through the SafeRaise extension. Most events are raised
 * with a null sender; ToggleExitButton and CapsLockPressedEvent pass this instance instead.
 */
using System;
using System.ComponentModel.Composition;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.EventArg;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Extensions;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Messaging
{
    [Export(typeof(IMessageHelper))]
    public class MessageHelper : IMessageHelper
    {
        /// <summary>
        /// These are ordinary events, so a handler attached after a raise does not receive what was
        /// raised earlier.
        /// </summary>
        public event EventHandler<ProgressTypeEventArgs> ProgressTypeReceived;
        public event EventHandler<ProgressEventArgs> ProgressReceived;
        public event EventHandler<PackageNameEventArgs> PackageNameReceived;
        public event EventHandler<DetailedMsiMessageEventArgs> DetailedMsiMessageReceived;
        public event EventHandler<InstallCompletedEventArgs> InstallCompletedReceived;
        public event EventHandler<NavigateToEventArgs> NavigateToReceived;
        public event EventHandler<ButtonConfigChangedEventArgs> ButtonConfigChangedReceived;
        public event EventHandler<ToggleExitButtonEventArgs> ToggleExitButton;

        public event EventHandler CapsLockPressedEvent;
        public event EventHandler ProgressViewInitializedEvent;

        public void RaiseProgress(int value)
        {
            // The sender is null, so handlers cannot use it to tell which helper raised the event.
            ProgressReceived.SafeRaise(null, new ProgressEventArgs(value));
        }

        public void RaiseToggleExitButton(bool enabled)
        {
            // Unlike most events here, this one passes the helper itself as the sender.
            ToggleExitButton.SafeRaise(this, new ToggleExitButtonEventArgs(enabled));
        }

        public void CapsLockPressed()
        {
            // Only the sender is passed here; this helper builds no event data for this event.
            CapsLockPressedEvent.SafeRaise(this);
        }

        /// <summary>
        /// A null displayMessage becomes an empty string, so handlers never receive a null message.
        /// progressError must not be null, because its FailingMsiName and ErrorType are read
        /// directly. success is passed on as the int it was given.
        /// </summary>
        public void RaiseInstallCompleted(int success, bool rollback, string displayMessage, ProgressErrorEntity progressError, bool requiresRestart)
        {
            displayMessage = displayMessage ?? string.Empty;

            var args = new InstallCompletedEventArgs
            {
                Success = success,
                FailingMsiName = progressError.FailingMsiName,
                Rollback = rollback,
                DisplayMessage = displayMessage,
                ErrorType = progressError.ErrorType,
                RequiresRestart = requiresRestart
            };
            InstallCompletedReceived.SafeRaise(null, args);
        }

        public void RaiseProgressType(ProgressTypeEnum progressType)
        {
            ProgressTypeReceived.SafeRaise(null, new ProgressTypeEventArgs(progressType));
        }

        public void RaisePackageName(string package)
        {
            PackageNameReceived.SafeRaise(null, new PackageNameEventArgs(package));
        }

        public void RaiseDetailedMsiMessage(string detailedMsiMessage)
        {
            DetailedMsiMessageReceived.SafeRaise(null, new DetailedMsiMessageEventArgs(detailedMsiMessage));
        }

        public void RaiseNavigateTo(ButtonEnum buttonEnum)
        {
            NavigateToReceived.SafeRaise(null, new NavigateToEventArgs(buttonEnum));
        }

        public void RaiseButtonConfigChanged(ButtonConfig buttonConfig)
        {
            ButtonConfigChangedReceived.SafeRaise(null, new ButtonConfigChangedEventArgs(buttonConfig));
        }

        /// <summary>
        /// The older pages' name for RaiseButtonConfigChanged.
        /// </summary>
        public void RaiseButtonConfigurationChanged(ButtonConfiguration buttonConfiguration)
        {
            // A ButtonConfiguration is accepted where a ButtonConfig is expected, so it reaches
            // subscribers of ButtonConfigChangedReceived like any other button config.
            RaiseButtonConfigChanged(buttonConfiguration);
        }

        public void RaiseProgressViewInitialized()
        {
            this.ProgressViewInitializedEvent.SafeRaise(null);
        }        
    }
}
