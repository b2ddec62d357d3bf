/*
 * Holds the settings for modifying a server install in four groups, features, database, common
 * options and host, each created new in the constructor so none starts null; only the features
 * group is bound to the product configuration.
 */
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    public class RunSetupModifyConfiguration
    {
        public RunSetupModifyConfiguration(ProductConfiguration productConfiguration)
        {
            FeaturesConfiguration = new RunSetupSetFeaturesConfiguration(productConfiguration);
            PostgreConfiguration = new RunSetupPostgreSqlConfiguration();
            CommonConfiguration = new RunSetupCommonServerConfiguration();
            HostConfiguration = new RunSetupHostViewConfiguration();
        }

        public RunSetupSetFeaturesConfiguration FeaturesConfiguration { get; set; }
        public RunSetupPostgreSqlConfiguration PostgreConfiguration { get; set; }
        public RunSetupCommonServerConfiguration CommonConfiguration { get; set; }
        public RunSetupHostViewConfiguration HostConfiguration { get; set; }
    }
}
