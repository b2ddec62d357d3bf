using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Success page; each product brings its own progress results type.
    /// </summary>
    public class SuccessUiConfig<TProgressResults> : BaseUiConfig where TProgressResults : ProgressResults
    {
        /// <summary>
        /// Takes ProductConfig instead of ProductConfiguration and passes no resource handler to
        /// its base, unlike the older page configs.
        /// </summary>
        public SuccessUiConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup, TProgressResults progressResults, SummaryTexts summaryTexts) : base(productConfig, existingSetup)
        {
            ProgressResults = progressResults;
            SummaryTexts = summaryTexts;
        }

        public TProgressResults ProgressResults { get; set; }
        public SummaryTexts SummaryTexts { get; set; }
        public bool StartQmc { get; set; }
        /// <summary>
        /// Both start false, so the start option stays hidden and off until set.
        /// </summary>
        public bool StartQmcIsVisible { get; set; }
    }
}
