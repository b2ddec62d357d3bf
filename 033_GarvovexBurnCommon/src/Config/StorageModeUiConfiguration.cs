using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Choice between local storage and shared persistence.
    /// </summary>
    public class StorageModeUiConfiguration : BaseViewConfiguration
    {
        public StorageModeUiConfiguration(IResourceHandler resourceHandler, bool isPatch, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            IsPatch = isPatch;
        }

        public bool IsPatch { get; set; }
        /// <summary>
        /// Both visibilities start at the enum's default; the constructor sets neither, even for a
        /// patch.
        /// </summary>
        public VisibilityEnum LocalStorageVisibility { get; set; }
        public VisibilityEnum SharedPersistenceVisibility { get; set; }
    }
}
