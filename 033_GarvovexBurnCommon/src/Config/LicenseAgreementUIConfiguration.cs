using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Licence agreement page.
    /// </summary>
    public class LicenseAgreementUIConfiguration : BaseViewConfiguration
    {
        public LicenseAgreementUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
        }

        /// <summary>
        /// Starts false, so the licence counts as not accepted until the page sets it.
        /// </summary>
        public bool Accepted { get; set; }
        public string LicenseAgreementPath { get; set; }
    }
}
