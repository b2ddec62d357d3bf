/*
 * Shared base for per-view setup settings: keeps the product settings and existing-setup record it
 * is given, and starts a button layout with all five buttons hidden.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class BaseUiConfig : IUiConfig, IProductConfig
    {
        public BaseUiConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup)
        {
            ButtonConfig = new ButtonConfig();
            ProductConfig = productConfig;
            ExistingSetup = existingSetup;
        }

        public ButtonConfig ButtonConfig { get; set; }

        public ProductConfig ProductConfig { get; set; }
        public ExistingSetupEntity ExistingSetup { get; set; }
    }
}
