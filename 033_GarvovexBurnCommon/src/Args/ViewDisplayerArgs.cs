using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Messaging;

namespace Garvovex.Burn.Common.Args
{
    /// <summary>
    /// Holds everything a view change needs. T is constrained to IUiConfig, so Configuration always
    /// exposes ProductConfig and ButtonConfig.
    /// </summary>
    public class ViewDisplayerArgs<T> where T : IUiConfig
    {
        /// <summary>
        /// Tells the boostrapper where we want to go
        /// </summary>
        public NavigationEnum NavigationEnum { get; set; }
        /// <summary>
        /// Tells that bootstrapper how to animate the movement to the next view
        /// </summary>
        public WindowAnimationTypeEnum WindowAnimationTypeEnum { get; set; }
        /// <summary>
        /// Used to configure the look and feel of the bootstrapper.
        /// </summary>
        public T Configuration { get; set; }
        /// <summary>
        /// Tells the view what action or actions have triggered the view to change.
        /// </summary>
        public InputMessage InputMessage { get; set; }
    }
}
