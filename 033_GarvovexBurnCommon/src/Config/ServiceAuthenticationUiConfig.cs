/*
 * Settings for a service-authentication view with one flag, UseCertificates, which starts false.
 */
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    public class ServiceAuthenticationUiConfig : BaseUiConfig
    {
        public bool UseCertificates { get; set; }
        public ServiceAuthenticationUiConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup) : base(productConfig, existingSetup)
        {
            UseCertificates = false;
        }
    }
}
