/*
 * Success screen UI config typed on SenseProgressResults, so the certificate deletion results
 * travel with the progress data; the constructor passes all four inputs to the base.
 */
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Sense.Entities;

namespace Garvovex.Burn.Common.Sense.UiConfig
{
    public class SenseSuccessUiConfig : SuccessUiConfig<SenseProgressResults>
    {
        public SenseSuccessUiConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup, SenseProgressResults progressResults, SummaryTexts summaryTexts) : base(productConfig, existingSetup, progressResults, summaryTexts)
        {
            SummaryTexts = summaryTexts;
        }
    }
}
