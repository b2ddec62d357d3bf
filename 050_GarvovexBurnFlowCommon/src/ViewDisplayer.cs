using System.Threading;
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Configs;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Messaging;

namespace Garvovex.Burn.Flow.Common
{
    /// <summary>
    /// Shows the view of one flow config and waits for what the view hands back: the main window
    /// passes the pressed button through the flow manager into InputMessage.
    /// </summary>
    public class ViewDisplayer<TViewConfig, TUiConfig> : IViewDisplayer where TViewConfig : IViewConfig where TUiConfig : IUiConfig
    {
        private readonly INavigationManager _navigationManager;
        private readonly ViewDisplayerArgs<TUiConfig> _viewDisplayerArgs;
        private readonly AutoResetEvent _inputReceived = new AutoResetEvent(false);
        private InputMessage _inputMessage;

        public ViewDisplayer(INavigationManager navigationManager, ViewDisplayerArgs<TUiConfig> viewDisplayerArgs)
        {
            _navigationManager = navigationManager;
            _viewDisplayerArgs = viewDisplayerArgs;
        }

        public InputMessage InputMessage
        {
            get => _inputMessage;
            set
            {
                _inputMessage = value;
                _inputReceived.Set();
            }
        }

        /// <summary>
        /// Returns once the view has handed back its input.
        /// </summary>
        public void Navigate()
        {
            _inputReceived.Reset();
            _navigationManager.NavigateTo(_viewDisplayerArgs.NavigationEnum, _viewDisplayerArgs.WindowAnimationTypeEnum, _viewDisplayerArgs.Configuration);
            _inputReceived.WaitOne();
        }
    }
}
