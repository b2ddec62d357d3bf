using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Base for the text-only information pages, with a title and up to two information blocks.
    /// </summary>
    public class GeneralInfoUiConfig : BaseUiConfig
    {
        public GeneralInfoUiConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup) : base(productConfig, existingSetup)
        {
        }

        /// <summary>
        /// View Title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Side information
        /// </summary>
        public string Information { get; set; }

        /// <summary>
        /// Additional information in some cases
        /// </summary>
        public string Information2 { get; set; }
    }
}
