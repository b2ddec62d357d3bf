using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Summary page shown after the setup has run.
    /// </summary>
    public class GenericInstallSummaryUIConfiguration : BaseViewConfiguration
    {
        public GenericInstallSummaryUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
        }

        /// <summary>
        /// Set once the setup has run, so the summary can ask for a restart; false unless set.
        /// </summary>
        public bool RequiresRestart { get; set; }
    }
}
