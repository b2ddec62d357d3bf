using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Repository database page: where the PostgreSQL binaries are, the features that need the
    /// database, and an optional dump file to restore.
    /// </summary>
    public class PostgreDatabaseUIConfiguration : BaseViewConfiguration
    {
        public PostgreDatabaseUIConfiguration(IResourceHandler resourceHandler, string postgreBinariesFolder, ProductConfiguration productConfiguration, FeatureUIConfiguration featureConfiguration, ExistingSetupEntity existingSetup, string databaseDumpFile)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            PostgreBinariesFolder = postgreBinariesFolder;
            FeatureConfiguration = featureConfiguration;
            DatabaseDumpFile = databaseDumpFile;
        }

        public string PostgreBinariesFolder { get; set; }
        public FeatureUIConfiguration FeatureConfiguration { get; set; }
        public string DatabaseDumpFile { get; set; }
    }
}
