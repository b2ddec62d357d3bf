using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Service user page of an installation that exists already.
    /// </summary>
    public class ServiceUserViewExistingInstallationUIConfiguration : ServiceUserViewUIConfiguration
    {
        public ServiceUserViewExistingInstallationUIConfiguration(IResourceHandler resourceHandler, bool installationExists, ExistingSetupEntity existingSetup, ProductConfiguration productConfiguration)
            : base(resourceHandler, installationExists, productConfiguration, existingSetup)
        {
        }
    }
}
