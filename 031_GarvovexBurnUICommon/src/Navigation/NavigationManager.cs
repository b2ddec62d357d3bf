/*
 * Wraps the flow's navigation handler to move between installer pages and to prepare each page
 * after it loads. NavigateTo disposes the outgoing page's data context, stores the configuration
 * and asks the handler to navigate. When the handler reports Navigated, the new content gets its
 * MEF imports satisfied and the button configuration is applied. A ButtonViewModel data context is
 * then initialized from the stored configuration before this class raises its own Navigated. Init
 * must run before the first navigation completes, since it wires the handler's events and supplies
 * the helpers the Navigated handler uses.
 */
using System;
using System.Windows.Input;
using System.Windows.Navigation;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.UI;
using Garvovex.Burn.UI.Common.ViewModels;
using System.ComponentModel.Composition;

namespace Garvovex.Burn.UI.Common.Navigation
{
    [Export(typeof(INavigationManager))]
    public class NavigationManager : INavigationManager
    {
        #region Fields

        private readonly IFlowTools _flowTools;

        private readonly INavigationHandler _navigationHandler;

        private readonly IBurnLogger _burnLogger;

        private IUiConfig _configuration;

        private IMefHelper _mefHelper;

        private IMessageHelper _messageHelper;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The handler and logger are read from the flow tools only here, so later changes to those
        /// tool properties are not seen.
        /// </summary>
        public NavigationManager(IFlowTools flowTools)
        {
            _flowTools = flowTools;
            _navigationHandler = _flowTools.NavigationHandler;
            _burnLogger = _flowTools.BurnLogger;
        }

        #endregion

        #region Events

        public event NavigatingCancelEventHandler Navigating;

        public event EventHandler Navigated;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Each call subscribes to the handler's events again, so calling it more than once makes
        /// every navigation run its handling once per call.
        /// </summary>
        public void Init(
            IMefHelper mefHelper,
            IMessageHelper messageHelper)
        {
            _mefHelper = mefHelper;
            _messageHelper = messageHelper;
            InitNavigationService();
        }

        public void NavigateTo(
            NavigationEnum navigationEnum,
            WindowAnimationTypeEnum windowAnimationTypeEnum,
            IUiConfig configuration)
        {
            _burnLogger.AppendToLog("Trying to navigate to " + navigationEnum.ToString());

            // Only a data context that implements IDisposable is disposed; if Dispose throws, the
            // failure is logged and navigation goes on.
            var currentDataContext = _flowTools.NavigationHandler.GetCurrentContentDataContext<IDisposable>();
            if (currentDataContext != null)
            {
                try
                {
                    currentDataContext.Dispose();
                }
                catch
                {
                    _flowTools.BurnLogger.AppendToLog("Dispose on viewmodel did fail");
                }
            }

            // Stored before navigating because the Navigated handler reads it after the page
            // loads; it stays in use for later navigations, GoBack included, until the next
            // NavigateTo replaces it.
            _configuration = configuration;
            _navigationHandler.NavigateTo(navigationEnum, windowAnimationTypeEnum);
        }

        public void Close()
        {
            _navigationHandler.Close();
        }

        public void SetButtonConfig(ButtonConfig buttonConfig)
        {
            _navigationHandler.SetButtonConfig(buttonConfig);
        }

        /// <summary>
        /// Locks the frame while the wait cursor shows; SetMouseToNormal undoes both steps.
        /// </summary>
        public void SetMouseToWait()
        {
            _navigationHandler.LockFrame();
            _navigationHandler.SetMouseCursor(Cursors.Wait);
        }

        public void SetMouseToNormal()
        {
            _navigationHandler.UnlockFrame();
            _navigationHandler.SetMouseCursor(Cursors.Arrow);
        }

        /// <summary>
        /// Does nothing when the current page's data context is not a ButtonViewModel.
        /// </summary>
        public void NavigateActivityFinshed()
        {
            var viewModel = _navigationHandler.GetCurrentContentDataContext<ButtonViewModel>();
            if (viewModel != null)
            {
                viewModel.NavigateActivityFinished();
            }
        }

        public void DisableButtons()
        {
            _navigationHandler.DisableButtons();
        }

        public IUiConfig GetCurrentPageConfiguration()
        {
            var viewModel = _navigationHandler.GetCurrentContentDataContext<ButtonViewModel>();
            // Returns null when the current data context is not a ButtonViewModel.
            return viewModel != null ? viewModel.GetConfiguration() : null;
        }

        public void GoBack()
        {
            _navigationHandler.GoBack();
        }

        #endregion

        #region Methods

        private void InitNavigationService()
        {
            if (_navigationHandler != null)
            {
                _navigationHandler.Navigating +=
                    (s, e) =>
                    {
                        // The check runs each time the event fires, so subscribers added after
                        // Init still receive it.
                        if (Navigating != null)
                        {
                            Navigating.Invoke(s, e);
                        }
                    };

                _navigationHandler.Navigated += _navigationHandler_Navigated;
            }
        }

        private void _navigationHandler_Navigated(object sender, NavigationEventArgs e)
        {
            // The new page's imports are filled before its view model is configured below.
            _mefHelper.SatisfyImports(
                _navigationHandler.GetCurrentContent(),
                _flowTools,
                _messageHelper);

            // When no configuration is stored, a fresh ButtonConfig is applied instead.
            SetButtonConfig(_configuration != null ? _configuration.ButtonConfig : new ButtonConfig());
            if (_configuration != null)
            {
                var viewModel = _navigationHandler.GetCurrentContentDataContext<ButtonViewModel>();
                if (viewModel != null)
                {
                    viewModel.InitializeViewModel(_configuration);
                    // The page's bindings were read when the imports set its DataContext; the commands
                    // and texts InitializeViewModel sets reach them through one refresh of all.
                    viewModel.NotifyPropertyChanged(string.Empty);
                    _burnLogger.AppendToLog("The ViewModel " + viewModel + " was initialized.");
                }
            }

            if (Navigated != null) Navigated(this, new EventArgs());
        }

        #endregion
    }
}
