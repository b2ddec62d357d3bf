using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Service authentication page.
    /// </summary>
    public class ServiceAuthenticationUIConfiguration : BaseViewConfiguration
    {
        public ServiceAuthenticationUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
        }

        /// <summary>
        /// Starts false, so certificates are off unless the page turns them on.
        /// </summary>
        public bool UseCertificates { get; set; }
    }
}
