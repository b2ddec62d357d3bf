/*
 * An event hub for install UI. Raise methods publish progress, progress type, package names, MSI
 * detail, completion, navigation, button configuration and exit-button toggling, so senders need
 * no reference to the listening views.
 */
using System;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.EventArg;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IMessageHelper
    {
        event EventHandler<ProgressTypeEventArgs> ProgressTypeReceived;
        event EventHandler<ProgressEventArgs> ProgressReceived;
        event EventHandler<PackageNameEventArgs> PackageNameReceived;
        event EventHandler<DetailedMsiMessageEventArgs> DetailedMsiMessageReceived;
        event EventHandler<InstallCompletedEventArgs> InstallCompletedReceived;
        event EventHandler<NavigateToEventArgs> NavigateToReceived;
        event EventHandler<ButtonConfigChangedEventArgs> ButtonConfigChangedReceived;
        event EventHandler<ToggleExitButtonEventArgs> ToggleExitButton;
        /// <summary>
        /// These two use plain EventHandler and carry no payload beyond the sender.
        /// </summary>
        event EventHandler CapsLockPressedEvent;
        event EventHandler ProgressViewInitializedEvent;
        void RaiseProgress(int value);
        /// <summary>
        /// Completion carries an int success code, a rollback flag, display text, an error entity
        /// and whether a restart is required.
        /// </summary>
        void RaiseInstallCompleted(int success, bool rollback, string displayMessage, ProgressErrorEntity progressError, bool requiresRestart);
        void RaiseProgressType(ProgressTypeEnum progressType);
        void RaisePackageName(string package);
        void RaiseDetailedMsiMessage(string detailedMsiMessage);
        void RaiseNavigateTo(ButtonEnum buttonEnum);
        /// <summary>
        /// Button changes can be raised with either a ButtonConfig or a ButtonConfiguration.
        /// </summary>
        void RaiseButtonConfigChanged(ButtonConfig buttonConfig);
        void RaiseButtonConfigurationChanged(ButtonConfiguration buttonConfiguration);
        void RaiseToggleExitButton(bool enabled);
        void CapsLockPressed();
        void RaiseProgressViewInitialized();
    }
}
