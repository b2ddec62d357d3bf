/*
 * Pairs a run-setup configuration with parsed server arguments; neither is created here, so both
 * start null.
 */
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Sense.Config.Bundle;

namespace Garvovex.Burn.Common.Sense.Config
{
    public class SilentSenseRootConfiguration
    {
        public RunSetupConfiguration RunSetupConfiguration { get; set; }

        public ServerCommandLineArguments ServerCommandLineArguments { get; set; }
    }
}
