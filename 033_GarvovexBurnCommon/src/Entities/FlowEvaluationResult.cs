using System;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Common.Entities
{
    /// <summary>
    /// Where a navigation flow goes after a button: the next view flow, the function that
    /// evaluates its button, and how the move is made.
    /// </summary>
    public class FlowEvaluationResult
    {
        public IViewFlow ViewFlow { get; set; }
        public Func<ButtonEnum, FlowEvaluationResult> EvaluationFunc { get; set; }
        public NavigationEnum Navigation { get; set; }
    }
}
