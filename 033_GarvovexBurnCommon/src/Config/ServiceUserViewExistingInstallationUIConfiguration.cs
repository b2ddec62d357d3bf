using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Service user page of an installation that exists already.
    /// </summary>
    public class ServiceUserViewExistingInstallationUIConfiguration : BaseViewConfiguration
    {
        public ServiceUserViewExistingInstallationUIConfiguration(IResourceHandler resourceHandler, bool installationExists, ExistingSetupEntity existingSetup, ProductConfiguration productConfiguration)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            // Builds its own inner page config from the same arguments, but the inner constructor
            // takes them in a different order.
            ServiceUserViewUiConfiguration = new ServiceUserViewUIConfiguration(resourceHandler, installationExists, productConfiguration, existingSetup);
        }

        public ServiceUserViewUIConfiguration ServiceUserViewUiConfiguration { get; set; }
    }
}
