using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Sense.ConfigDepricated
{
    /// <summary>
    /// Quick install of a server with local storage.
    /// </summary>
    public class QuickInstallUIConfiguration : BaseViewConfiguration
    {
        public QuickInstallUIConfiguration(IResourceHandler resourceHandler, string postgreBinariesFolder, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup, InitConfiguration initConfiguration)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            // Here existingSetup comes before initConfiguration in the nested constructor's
            // arguments, the reverse of the custom install, so take care when editing either.
            ServerQuickInstallUiConfiguration = new ServerQuickInstallUIConfiguration(resourceHandler, postgreBinariesFolder, productConfiguration, existingSetup, initConfiguration);
        }

        public ServerQuickInstallUIConfiguration ServerQuickInstallUiConfiguration { get; set; }
    }
}
