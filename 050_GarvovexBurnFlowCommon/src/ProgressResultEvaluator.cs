using System.Collections.Generic;
using System.Linq;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Interfaces.Flows;
using Garvovex.Burn.Common.Sense.ConfigDepricated;

namespace Garvovex.Burn.Flow.Common
{
    /// <summary>
    /// The result the progress views recorded from the apply: the first that is not 0, else 0.
    /// </summary>
    public class ProgressResultEvaluator : IProgressResultEvaluator
    {
        public int GetProgressResult(IBurnLogger burnLogger, List<IViewFlow> viewFlows)
        {
            var result = viewFlows.Select(viewFlow => viewFlow.Config.ViewDisplayerArgs.Configuration).OfType<ProgressUiConfig>()
                .Select(progressUiConfig => progressUiConfig.ProgressResults.Result).FirstOrDefault(x => x != 0);
            burnLogger.AppendToLog("Progress result: {0}.", result);
            return result;
        }
    }
}
