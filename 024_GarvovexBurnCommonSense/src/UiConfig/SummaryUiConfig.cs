/*
 * UI config for the summary screen. Product and existing setup go to the base, while the progress
 * results and texts are kept here, and only SummaryTexts can be replaced after construction.
 */
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Sense.Entities;

namespace Garvovex.Burn.Common.Sense.UiConfig
{
    public class SummaryUiConfig : BaseUiConfig
    {
        public SenseProgressResults ProgressResults { get; private set; }
        public SummaryTexts SummaryTexts { get; set; }
        public SummaryUiConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup, SenseProgressResults progressResults, SummaryTexts summaryTexts) : base(productConfig, existingSetup)
        {
            ProgressResults = progressResults;
            SummaryTexts = summaryTexts;
        }
    }
}
