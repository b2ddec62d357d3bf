using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// State for the failure page. It reads the same progress results object the operation filled
    /// in.
    /// </summary>
    public class FailureUiConfig : GeneralInfoUiConfig
    {
        public FailureUiConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup, ProgressResults progressResults) : base(productConfig, existingSetup)
        {
            ProgressResults = progressResults;
        }

        /// <summary>
        /// View type
        /// </summary>
        public GeneralInformationViewEnum ViewType { get; set; }


        /// <summary>
        /// Gets or sets the setup log file.
        /// </summary>
        /// <value>The setup log file.</value>
        public string SetupLogFile { get; set; }

        public int Result { get; set; }
        public ProgressResults ProgressResults { get; set; }
    }
}
