/*
 * Selects features to install, either all of them or the listed FeatureEntity items, tied to the
 * product configuration it was built with.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class RunSetupSetFeaturesConfiguration : IProductConfiguration
    {
        public bool InstallAllFeatures { get; set; }
        public IList<FeatureEntity> Features { get; set; }

        public ProductConfiguration ProductConfiguration { get; set; }

        public RunSetupSetFeaturesConfiguration(ProductConfiguration productConfiguration)
        {
            // Starts as an empty list, not null, so callers can add to it at once.
            Features = new List<FeatureEntity>();
            ProductConfiguration = productConfiguration;
        }
    }
}
