using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// State for the license page.
    /// </summary>
    public class LicenseAgreementUiConfig : BaseUiConfig
    {
        public LicenseAgreementUiConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup) : base(productConfig, existingSetup)
        {
        }

        /// <summary>
        /// If False, user cannot continue
        /// </summary>
        public bool Accepted { get; set; }

        /// <summary>
        /// Path to the License Agreement
        /// </summary>
        public string LicenseAgreementPath { get; set; }
    }
}
