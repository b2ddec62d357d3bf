/*
 * Feature-selection settings on the shared base.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    public class FeatureUIConfiguration : BaseUiConfig
    {
        public FeatureUIConfiguration(ProductConfig productConfig, ExistingSetupEntity existingSetup) : base(productConfig, existingSetup)
        {
        }

        /// <summary>
        /// Not set by the constructor, so Features is null until a caller assigns a list.
        /// </summary>
        public List<FeatureConfiguration> Features { get; set; }
    }
}
