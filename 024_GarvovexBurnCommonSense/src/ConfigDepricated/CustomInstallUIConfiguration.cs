using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Sense.ConfigDepricated
{
    /// <summary>
    /// Custom install of a server with local storage.
    /// </summary>
    public class CustomInstallUIConfiguration : BaseViewConfiguration
    {
        public CustomInstallUIConfiguration(IResourceHandler resourceHandler, string postgreBinariesFolder, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup, InitConfiguration initConfiguration)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            // Here initConfiguration comes before existingSetup in the nested constructor's
            // arguments, unlike the quick install. The last argument is an empty string.
            SenseServerCustomInstallUiConfiguration = new SenseServerCustomInstallUIConfiguration(resourceHandler, postgreBinariesFolder, productConfiguration, initConfiguration, existingSetup, string.Empty);
        }

        public SenseServerCustomInstallUIConfiguration SenseServerCustomInstallUiConfiguration { get; set; }
    }
}
