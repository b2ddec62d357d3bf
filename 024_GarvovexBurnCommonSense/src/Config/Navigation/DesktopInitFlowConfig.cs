/*
 * Init flow config for desktop installs that carries the parsed desktop command-line arguments and
 * the desktop MSI properties. The same properties object is also passed to the base.
 */
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Sense.Config.Bundle;

namespace Garvovex.Burn.Common.Sense.Config.Navigation
{
    public class DesktopInitFlowConfig : InitFlowConfig
    {
        public DesktopMsiProperties DesktopMsiProperties { get; private set; }
        
        public DesktopCommandLineArguments CommandLineArguments { get; private set; }

        public DesktopInitFlowConfig(DesktopCommandLineArguments commandLineArguments, DesktopMsiProperties desktopMsiProperties, ProductConfig productConfig) :
            base(desktopMsiProperties, productConfig)
        {
            DesktopMsiProperties = desktopMsiProperties;
            CommandLineArguments = commandLineArguments;
        }
        /// <summary>
        /// This parameterless constructor leaves both properties null.
        /// </summary>
        public DesktopInitFlowConfig()
        {

        }
    }
}
