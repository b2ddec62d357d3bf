/*
 * Configures the quick server install: license, install location, service user, repository role,
 * database, ready-to-install and host pages are each built once in the constructor from the same
 * resource handler, product configuration and existing setup. The host page is given the
 * repository-role page instance, so that page has to exist first, and initConfiguration supplies
 * both the persisted configuration and the host-name settings.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using SelneTro.Communication;
using System.Collections.Concurrent;

namespace Garvovex.Burn.Common.Config
{
    public class ServerQuickInstallUIConfiguration : BaseViewConfiguration
    {

        public ServerQuickInstallUIConfiguration(IResourceHandler resourceHandler, string postgreBinariesFolder,
            ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup, InitConfiguration initConfiguration) : base(resourceHandler, productConfiguration, existingSetup)
        {
            InitConfiguration = initConfiguration;
            LicenseAgreementUiConfiguration = new LicenseAgreementUIConfiguration(resourceHandler, productConfiguration, ExistingSetup);
            // The destination is read from the existingSetup parameter, so a null parameter throws
            // here.
            InstallLocationUiConfiguration = new InstallLocationUIConfiguration(resourceHandler, existingSetup.DestinationEntity, productConfiguration, true, ExistingSetup);
            ServiceUserViewUiConfiguration = new ServiceUserViewUIConfiguration(resourceHandler, false, productConfiguration, ExistingSetup);
            RepositoryRoleUiConfiguration = new RepositoryRoleUIConfiguration(resourceHandler, productConfiguration, existingSetup);
            // Unlike the upgrade and modify flows, the database and ready-to-install pages get
            // null in place of the install-location page's FeatureConfiguration.
            PostgreDatabaseUiConfiguration = new PostgreDatabaseUIConfiguration(resourceHandler, postgreBinariesFolder, productConfiguration, null, ExistingSetup, "");
            ReadyToInstallUiConfiguration = new ReadyToInstallUIConfiguration(resourceHandler, productConfiguration, null, initConfiguration.PersistedConfiguration, ExistingSetup);
            HostViewUiConfiguration = new HostViewUIConfiguration(resourceHandler, productConfiguration, RepositoryRoleUiConfiguration, initConfiguration.HostNameConfiguration, ExistingSetup);
        }

        /// <summary>
        /// Not set by the constructor, so it stays null until assigned; the install-location page
        /// takes its destination from the existing setup instead.
        /// </summary>
        public string Destination { get; set; }

        public InitConfiguration InitConfiguration { get; set; }

        public LicenseAgreementUIConfiguration LicenseAgreementUiConfiguration { get; set; }

        public RepositoryRoleUIConfiguration RepositoryRoleUiConfiguration { get; set; }

        public InstallLocationUIConfiguration InstallLocationUiConfiguration { get; set; }

        public ServiceUserViewUIConfiguration ServiceUserViewUiConfiguration { get; set; }

        public PostgreDatabaseUIConfiguration PostgreDatabaseUiConfiguration { get; set; }

        public HostViewUIConfiguration HostViewUiConfiguration { get; set; }

        public ReadyToInstallUIConfiguration ReadyToInstallUiConfiguration { get; set; }
    }
}
