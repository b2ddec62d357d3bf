/*
 * Assembles every page configuration for modifying an existing installation from one
 * InitConfiguration, whose product configuration and existing setup also go to the base class. The
 * constructor builds the pages in dependency order: the install-location page comes first because
 * its FeatureConfiguration is handed to the database and ready-to-install pages, and the
 * repository-role page is built before the host page, which receives it.
 */
namespace Garvovex.Burn.Common.Config
{
    using Garvovex.Burn.Common.Entities;
    using Garvovex.Burn.Common.Enums;
    using Garvovex.Burn.Common.Interfaces;
    using SelneTro.Communication;

    public class ModifyUIConfiguration : BaseViewConfiguration
    {
        public ProductEnum Product { get; set; }
        public string InstalledVersion { get; set; }
        public bool SkipUserValidation { get; set; }

        public ModifyUIConfiguration(IResourceHandler resourceHandler, bool skipUserValidation, InitConfiguration initConfiguration) : base(resourceHandler, initConfiguration.ProductConfiguration,
            initConfiguration.ExistingSetup)
        {
            ProductConfiguration productConfiguration = initConfiguration.ProductConfiguration;
            // Set before any child is built, because the later constructors read the ExistingSetup
            // property, and the install-location page dereferences its DestinationEntity, which
            // throws if the existing setup is null.
            ExistingSetup = initConfiguration.ExistingSetup;
            SkipUserValidation = skipUserValidation;
            InitConfiguration = initConfiguration;
            RepositoryRoleUiConfiguration = new RepositoryRoleUIConfiguration(resourceHandler, productConfiguration, ExistingSetup);
            // Unlike its neighbours this reads the inherited ProductConfiguration property rather
            // than the local variable.
            RimNodeTypeUiConfiguration = new RimNodeTypeUIConfiguration(resourceHandler, ProductConfiguration, ExistingSetup);
            InstallLocationUiConfiguration = new InstallLocationUIConfiguration(resourceHandler, ExistingSetup.DestinationEntity, productConfiguration, true, ExistingSetup);
            // The database page gets an empty binaries folder and an empty final string, unlike
            // the quick-install and upgrade flows, which forward a real folder.
            PostgreDatabaseUiConfiguration = new PostgreDatabaseUIConfiguration(resourceHandler, string.Empty, productConfiguration, InstallLocationUiConfiguration.FeatureConfiguration, ExistingSetup, "");
            ServiceUserViewExistingInstallationUiConfiguration = new ServiceUserViewExistingInstallationUIConfiguration(resourceHandler, true, ExistingSetup, productConfiguration);
            // Receives the same RepositoryRoleUiConfiguration instance stored on this object, so
            // both refer to one object.
            HostViewUiConfiguration = new HostViewUIConfiguration(resourceHandler, productConfiguration, RepositoryRoleUiConfiguration, initConfiguration.HostNameConfiguration, ExistingSetup);
            ReadyToInstallUiConfiguration = new ReadyToInstallUIConfiguration(resourceHandler, productConfiguration, InstallLocationUiConfiguration.FeatureConfiguration, initConfiguration.PersistedConfiguration,
                ExistingSetup);
        }

        public InitConfiguration InitConfiguration { get; set; }
        public RepositoryRoleUIConfiguration RepositoryRoleUiConfiguration { get; set; }
        public InstallLocationUIConfiguration InstallLocationUiConfiguration { get; set; }
        public RimNodeTypeUIConfiguration RimNodeTypeUiConfiguration { get; set; }
        public PostgreDatabaseUIConfiguration PostgreDatabaseUiConfiguration { get; set; }
        public ServiceUserViewExistingInstallationUIConfiguration ServiceUserViewExistingInstallationUiConfiguration { get; set; }
        public HostViewUIConfiguration HostViewUiConfiguration { get; set; }
        public ReadyToInstallUIConfiguration ReadyToInstallUiConfiguration { get; set; }
    }
}
