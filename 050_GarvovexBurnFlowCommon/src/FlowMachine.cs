using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Flow.Common
{
    /// <summary>
    /// Runs a navigation flow: its start evaluation picks the first view, and the button each view
    /// ends with is evaluated into the next one, until an evaluation gives no view or Finish is
    /// called.
    /// </summary>
    public class FlowMachine : IFlowMachine
    {
        private readonly IFlowTools _flowTools;
        private bool _finished;

        public FlowMachine(IFlowTools flowTools)
        {
            _flowTools = flowTools;
        }

        public void Start(INavigationFlow navigationFlow)
        {
            _finished = false;
            var result = navigationFlow.StartEvaluationFunc(ButtonEnum.Next);
            while (!_finished && result?.ViewFlow != null)
            {
                _flowTools.BurnLogger.AppendToLog("{0}: {1} to {2}.", navigationFlow.FlowName, result.Navigation, result.ViewFlow.FlowId);
                result = navigationFlow.ExecuteFlow(result.ViewFlow, result.EvaluationFunc);
            }
        }

        public void Finish()
        {
            _finished = true;
        }
    }
}
