using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Sense.ConfigDepricated
{
    /// <summary>
    /// Install of a patch over an installed server.
    /// </summary>
    public class PatchUIConfiguration : BaseViewConfiguration
    {
        public PatchUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup, InitConfiguration initConfiguration)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            // The base keeps the resource handler, product and setup. This class keeps the init
            // configuration itself.
            InitConfiguration = initConfiguration;
        }

        public InitConfiguration InitConfiguration { get; set; }
    }
}
