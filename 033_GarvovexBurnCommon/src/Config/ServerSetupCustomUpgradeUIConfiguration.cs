/*
 * Builds every page configuration for a custom server upgrade. The constructor runs in dependency
 * order: the install-location page is built before the database and ready-to-install pages because
 * both take its FeatureConfiguration, and the repository-role page before the host page, which
 * receives that same instance. The init configuration supplies the host-name and persisted
 * settings, and the existing setup, used both as a parameter and through the inherited property,
 * supplies the current destination. UserName and UseDefaultUserName are not set here.
 */
namespace Garvovex.Burn.Common.Config
{
    using Garvovex.Burn.Common.Entities;
    using Garvovex.Burn.Common.Enums;
    using Garvovex.Burn.Common.Interfaces;
    using SelneTro.Communication;

    public class ServerSetupCustomUpgradeUIConfiguration : BaseViewConfiguration
    {
        public InitConfiguration InitConfiguration { get; set; }

        public ServerSetupCustomUpgradeUIConfiguration(IResourceHandler resourceHandler, ExistingSetupEntity existingSetup, string postgreBinariesFolder, ProductConfiguration productConfiguration, InitConfiguration initConfiguration) : base(resourceHandler, productConfiguration, existingSetup)
        {
            InitConfiguration = initConfiguration;
            LicenseAgreementUiConfiguration = new LicenseAgreementUIConfiguration(resourceHandler, productConfiguration, ExistingSetup);
            RepositoryRoleUiConfiguration = new RepositoryRoleUIConfiguration(resourceHandler, productConfiguration, existingSetup);
            RimNodeTypeUiConfiguration = new RimNodeTypeUIConfiguration(resourceHandler, productConfiguration, existingSetup);
            // Reads DestinationEntity through the inherited ExistingSetup property rather than the
            // parameter; a null existing setup throws NullReferenceException here.
            InstallLocationUiConfiguration = new InstallLocationUIConfiguration(resourceHandler, ExistingSetup.DestinationEntity, productConfiguration, true, ExistingSetup);
            ServiceUserViewExistingInstallationUiConfiguration = new ServiceUserViewExistingInstallationUIConfiguration(resourceHandler, true, existingSetup, productConfiguration);
            // The binaries folder is forwarded unchanged, and the last argument is an empty
            // string, as in the other server flows.
            PostgreDatabaseUiConfiguration = new PostgreDatabaseUIConfiguration(resourceHandler, postgreBinariesFolder, productConfiguration, InstallLocationUiConfiguration.FeatureConfiguration, ExistingSetup, "");
            HostViewUiConfiguration = new HostViewUIConfiguration(resourceHandler, productConfiguration, RepositoryRoleUiConfiguration, initConfiguration.HostNameConfiguration, ExistingSetup);
            ReadyToInstallUiConfiguration = new ReadyToInstallUIConfiguration(resourceHandler, productConfiguration, InstallLocationUiConfiguration.FeatureConfiguration, initConfiguration.PersistedConfiguration, ExistingSetup);
            // A second LicenseAgreementUIConfiguration built with the same arguments as the first,
            // so the two are distinct objects.
            ExtensionBundleLicenseAgreementUiConfiguration = new LicenseAgreementUIConfiguration(resourceHandler, productConfiguration, existingSetup);
        }

        public LicenseAgreementUIConfiguration LicenseAgreementUiConfiguration { get; set; }

        public RepositoryRoleUIConfiguration RepositoryRoleUiConfiguration { get; set; }

        public RimNodeTypeUIConfiguration RimNodeTypeUiConfiguration { get; set; }

        public InstallLocationUIConfiguration InstallLocationUiConfiguration { get; set; }

        public PostgreDatabaseUIConfiguration PostgreDatabaseUiConfiguration { get; set; }

        public ServiceUserViewExistingInstallationUIConfiguration ServiceUserViewExistingInstallationUiConfiguration { get; set; }

        public HostViewUIConfiguration HostViewUiConfiguration { get; set; }

        public ReadyToInstallUIConfiguration ReadyToInstallUiConfiguration { get; set; }

        public LicenseAgreementUIConfiguration ExtensionBundleLicenseAgreementUiConfiguration { get; set; }
        /// <summary>
        /// Neither is set by the constructor: UserName stays null and UseDefaultUserName false
        /// until a caller assigns them.
        /// </summary>
        public string UserName { get; set; }
        public bool UseDefaultUserName { get; set; }
    }
}
