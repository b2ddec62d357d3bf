/*
 * Uninstall settings; the constructor leaves nothing null, giving an empty service user, an empty
 * SecureString password and a false UninstallEverything flag, and keeps the product configuration;
 * CollectData defaults to false.
 */
namespace Garvovex.Burn.Common.Config
{
    using System.Security;

    using Garvovex.Burn.Common.Entities;

    public class RunSetupUninstallConfiguration
    {
        public RunSetupUninstallConfiguration(ProductConfiguration productConfiguration)
        {
            UninstallEverything = false;
            ServiceUserWithDomain = string.Empty;
            ServiceUserPassword = new SecureString();
            ProductConfiguration = productConfiguration;
        }

        public ProductConfiguration ProductConfiguration { get; set; }
        public bool UninstallEverything { get; set; }

        public string ServiceUserWithDomain { get; set; }

        public SecureString ServiceUserPassword { get; set; }

        public bool CollectData { get; set; }
    }
}
