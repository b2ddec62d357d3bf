using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Start state of an install run.
    /// </summary>
    public class InitInstallConfiguration : InitConfiguration
    {
        public InitInstallConfiguration(ProductConfiguration productConfiguration) : base(productConfiguration)
        {
        }
    }
}
