/*
 * Groups the license agreement and ready-to-install view configurations for a desktop upgrade,
 * each created once in the constructor from the shared resource handler, product configuration and
 * existing setup.
 */
using System.Net.NetworkInformation;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class DesktopUpgradeUIConfiguration : BaseViewConfiguration
    {
        public DesktopUpgradeUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, PersistedConfigurationEntity persistedConfiguration, ExistingSetupEntity existingSetup) : base(resourceHandler, productConfiguration, existingSetup)
        {
            LicenseAgreementUiConfiguration = new LicenseAgreementUIConfiguration(resourceHandler, productConfiguration, existingSetup);
            // The third argument is null, whereas the server flows pass the install-location
            // page's FeatureConfiguration there; the persisted configuration is forwarded
            // unchanged.
            ReadyToInstallUiConfiguration = new ReadyToInstallUIConfiguration(resourceHandler, productConfiguration, null, persistedConfiguration, existingSetup);
        }
        
        public LicenseAgreementUIConfiguration LicenseAgreementUiConfiguration { get; set; }

        public ReadyToInstallUIConfiguration ReadyToInstallUiConfiguration { get; set; }
    }
}
