/*
 * Adds keyboard navigation to a view model: once initialised with a configuration that carries a
 * button config, Enter, Backspace and Escape commands send navigation requests through the message
 * helper. Enter picks its target from the visible buttons of the stored configuration, while
 * Backspace always means Previous and Escape always means Cancel. Assigning a non-null
 * ButtonConfig triggers the OnButtonConfigArrived hook for subclasses.
 */
using System;
using System.ComponentModel;
using GalaSoft.MvvmLight.Command;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    public abstract class ButtonViewModel : BaseViewModel, INotifyPropertyChanged, IDisposable
    {
        #region Fields
        protected readonly IMessageHelper MessageHelper;
        private ButtonConfig _buttonConfig;
        #endregion

        #region Properties
        public ButtonConfig ButtonConfig
        {
            get { return _buttonConfig; }
            set 
            {
                _buttonConfig = value;
                // A null assignment, as done on disposal, skips the hook.
                if (_buttonConfig != null)
                {
                    OnButtonConfigArrived(_buttonConfig);
                }
            }
        }

        #endregion

        #region Commands
        public RelayCommand EnterKeyPressedCommand { get; protected set; }

        public RelayCommand BackspaceKeyPressedCommand { get; protected set; }

        public RelayCommand EscapeKeyPressedCommand { get; protected set; }
        #endregion

        protected ButtonViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools)
        {
            MessageHelper = messageHelper;
        }
  
        public override void InitializeViewModel(IUiConfig configuration)
        {
            // Without a button config the three key commands stay null, so the bound keys do
            // nothing.
            if (configuration != null && configuration.ButtonConfig != null)
            {
                EnterKeyPressedCommand = new RelayCommand(() => HandleKeyPressed());
                BackspaceKeyPressedCommand = new RelayCommand(() => MessageHelper.RaiseNavigateTo(ButtonEnum.Previous));
                EscapeKeyPressedCommand = new RelayCommand(() => MessageHelper.RaiseNavigateTo(ButtonEnum.Cancel));
            }
            // The base call stores the configuration that HandleKeyPressed reads when Enter fires.
            base.InitializeViewModel(configuration);
        }

        protected virtual void OnButtonConfigArrived(ButtonConfig buttonConfig)
        {
            SetKeyPressedCommand(buttonConfig);
        }

        protected void SetKeyPressedCommand(ButtonConfig buttonConfig)
        {
        }

        protected void HandleKeyPressed()
        {
            // Reads the configuration stored at initialisation, not the ButtonConfig property.
            if (_configuration.ButtonConfig != null)
                MessageHelper.RaiseNavigateTo(GetEnterButton(_configuration.ButtonConfig));
        }

        private static ButtonEnum GetEnterButton(ButtonConfig buttonConfig)
        {
            // Apply wins over Finish, and Next is the fallback; for example Apply collapsed and
            // Finish visible gives Finish.
            if (buttonConfig.Apply == VisibilityEnum.Visible) return ButtonEnum.Apply;

            return buttonConfig.Finish == VisibilityEnum.Visible ? ButtonEnum.Finish : ButtonEnum.Next;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ButtonConfig = null;
            }

            base.Dispose(disposing);
        }

        public virtual void NavigateActivityFinished()
        {
        }

        public IUiConfig GetConfiguration()
        {
            return _configuration;
        }
    }
}
