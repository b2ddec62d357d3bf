using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Welcome page of the older flows.
    /// </summary>
    public class WelcomeUIConfiguration : BaseViewConfiguration
    {
        public WelcomeUIConfiguration(IResourceHandler resourceHandler, bool isPatch, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            // Only the caller knows this flag; the base gets the other three arguments.
            IsPatch = isPatch;
        }

        public bool IsPatch { get; set; }
    }
}
