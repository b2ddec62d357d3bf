/*
 * Pairs the settings a view needs: the init flow's configuration and the arguments used to display
 * its UI, typed with IUiConfig.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;

namespace Garvovex.Burn.Common.Interfaces.Configs
{
    public interface IViewConfig
    {
        InitFlowConfig InitFlowConfig { get; set; }
        ViewDisplayerArgs<IUiConfig> ViewDisplayerArgs { get; set; }
    }
}
