/*
 * Server update settings made of the same four groups as a fresh install, common options,
 * features, database and host, each created in the constructor; the product configuration is not
 * stored here but only handed to the features group.
 */
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    public class RunSetupServerUpdateConfiguration
    {
        public RunSetupServerUpdateConfiguration(ProductConfiguration productConfiguration)
        {
            RunSetupCommonServerConfiguration = new RunSetupCommonServerConfiguration();
            RunSetupSetFeaturesConfiguration = new RunSetupSetFeaturesConfiguration(productConfiguration);
            RunSetupPostgreSqlConfiguration = new RunSetupPostgreSqlConfiguration();
            RunSetupHostViewConfiguration = new RunSetupHostViewConfiguration();
        }

        public RunSetupCommonServerConfiguration RunSetupCommonServerConfiguration { get; set; }
        public RunSetupSetFeaturesConfiguration RunSetupSetFeaturesConfiguration { get; set; }
        public RunSetupPostgreSqlConfiguration RunSetupPostgreSqlConfiguration { get; set; }
        public RunSetupHostViewConfiguration RunSetupHostViewConfiguration { get; set; }
    }
}
