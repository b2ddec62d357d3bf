/*
 * Builds the page configurations for a quick server upgrade, adding a welcome page and an
 * invalid-certificate page to the set used by the custom upgrade. Unlike most siblings it takes
 * the destination, host-name settings and persisted configuration as separate arguments instead of
 * reading them from initConfiguration, so a caller can pass values that differ from it. As
 * elsewhere, the install-location page is built before the ready-to-install page, which takes its
 * FeatureConfiguration, and the repository-role page before the host page.
 */
namespace Garvovex.Burn.Common.Config
{
    using Garvovex.Burn.Common.Entities;
    using Garvovex.Burn.Common.Enums;
    using Garvovex.Burn.Common.Interfaces;
    using SelneTro.Communication;

    public class ServerSetupQuickUpgradeUIConfiguration : BaseViewConfiguration
    {
        public ServerSetupQuickUpgradeUIConfiguration(IResourceHandler resourceHandler, ExistingSetupEntity existingSetup, string postgreBinariesFolder, DestinationEntity destination, ProductConfiguration productConfiguration, InitHostNameConfiguration initHostNameConfiguration, PersistedConfigurationEntity persistedConfiguration, InitConfiguration initConfiguration) : base(resourceHandler, productConfiguration, existingSetup)
        {
            // Kept on this object as well as handed to the install-location page, which receives
            // this destination rather than the existing setup's.
            Destination = destination;
            InitConfiguration = initConfiguration;
            WelcomeUiConfiguration = new WelcomeUIConfiguration(resourceHandler, false, productConfiguration, existingSetup);
            LicenseAgreementUiConfiguration = new LicenseAgreementUIConfiguration(resourceHandler, productConfiguration, ExistingSetup);
            RepositoryRoleUiConfiguration = new RepositoryRoleUIConfiguration(resourceHandler, productConfiguration, existingSetup);
            RimNodeTypeUiConfiguration = new RimNodeTypeUIConfiguration(resourceHandler, productConfiguration, existingSetup);
            // Passes false where the custom upgrade, modify and quick install flows pass true.
            InstallLocationUiConfiguration = new InstallLocationUIConfiguration(resourceHandler, destination, productConfiguration, false, ExistingSetup);
            // The database page gets null for the feature configuration even though the
            // ready-to-install page receives the install-location one.
            PostgreDatabaseUiConfiguration = new PostgreDatabaseUIConfiguration(resourceHandler, postgreBinariesFolder, productConfiguration, null, ExistingSetup, "");
            ServiceUserViewExistingInstallationUiConfiguration = new ServiceUserViewExistingInstallationUIConfiguration(resourceHandler, true, existingSetup, productConfiguration);
            HostViewUiConfiguration = new HostViewUIConfiguration(resourceHandler, productConfiguration, RepositoryRoleUiConfiguration, initHostNameConfiguration, ExistingSetup);
            ReadyToInstallUiConfiguration = new ReadyToInstallUIConfiguration(resourceHandler, productConfiguration, InstallLocationUiConfiguration.FeatureConfiguration, persistedConfiguration, ExistingSetup);
            // A separate license page instance built with the same arguments as
            // LicenseAgreementUiConfiguration.
            ExtensionBundleLicenseAgreementUiConfiguration = new LicenseAgreementUIConfiguration(resourceHandler, productConfiguration, existingSetup);
            InvalidCertificateUiConfiguration = new InvalidCertificateUIConfiguration(resourceHandler, productConfiguration, existingSetup);
        }

        public WelcomeUIConfiguration WelcomeUiConfiguration { get; set; }
        public LicenseAgreementUIConfiguration LicenseAgreementUiConfiguration { get; set; }

        public RepositoryRoleUIConfiguration RepositoryRoleUiConfiguration { get; set; }

        public RimNodeTypeUIConfiguration RimNodeTypeUiConfiguration { get; set; }

        public InstallLocationUIConfiguration InstallLocationUiConfiguration { get; set; }

        public PostgreDatabaseUIConfiguration PostgreDatabaseUiConfiguration { get; set; }

        public ServiceUserViewExistingInstallationUIConfiguration ServiceUserViewExistingInstallationUiConfiguration { get; set; }

        public HostViewUIConfiguration HostViewUiConfiguration { get; set; }

        public ReadyToInstallUIConfiguration ReadyToInstallUiConfiguration { get; set; }

        public LicenseAgreementUIConfiguration ExtensionBundleLicenseAgreementUiConfiguration { get; set; }

        public InvalidCertificateUIConfiguration InvalidCertificateUiConfiguration { get; set; }
        public string UserName { get; set; }
        public bool UseDefaultUserName { get; set; }
        public DestinationEntity Destination { get; set; }
        /// <summary>
        /// Typed as the IInitConfiguration interface, though the constructor stores an
        /// InitConfiguration in it.
        /// </summary>
        public IInitConfiguration InitConfiguration { get; set; }

        /// <summary>
        /// Not set by the constructor, so it is false unless a caller sets it.
        /// </summary>
        public bool IsSyncToSyncBelowSR2 { get; set; }
    }
}
