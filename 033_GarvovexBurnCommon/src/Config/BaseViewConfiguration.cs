using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Base of the older page settings: product, existing setup, strings and buttons. It is also
    /// an IUiConfig, so these pages are navigated to like the newer ones.
    /// </summary>
    public class BaseViewConfiguration : IViewConfiguration
    {
        public BaseViewConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
        {
            ResourceHandler = resourceHandler;
            ProductConfiguration = productConfiguration;
            ExistingSetup = existingSetup;
            ButtonConfiguration = new ButtonConfiguration();
        }

        public IResourceHandler ResourceHandler { get; set; }
        public ProductConfiguration ProductConfiguration { get; set; }
        public ExistingSetupEntity ExistingSetup { get; set; }
        public ButtonConfiguration ButtonConfiguration { get; set; }
        public string ProductName => ProductConfiguration?.ProductName;

        ButtonConfig IUiConfig.ButtonConfig
        {
            get => ButtonConfiguration;
            set => ButtonConfiguration = value as ButtonConfiguration;
        }

        ProductConfig IProductConfig.ProductConfig
        {
            get => ProductConfiguration as ProductConfig;
            set => ProductConfiguration = value;
        }
    }
}
