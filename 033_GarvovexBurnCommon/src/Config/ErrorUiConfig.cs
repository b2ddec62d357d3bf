/*
 * Settings for an error view: keeps the product settings and builds a failure-view config from the
 * product, existing-setup and progress objects it receives.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class ErrorUiConfig
    {
        public ErrorUiConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup, ProgressResults progressResults)
        {
            ProductConfig = productConfig;
            FailureUiConfig = new FailureUiConfig(productConfig, existingSetup, progressResults);
        }


        public ProductConfig ProductConfig { get; set; }
        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        public IResourceHandler ResourceHandler { get; set; }
        public FailureUiConfig FailureUiConfig { get; set; }
        public bool IsPatch { get; set; }
    }
}
