using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Entities
{
    /// <summary>
    /// Where a navigation flow goes after a button: the next view flow and how it is shown.
    /// </summary>
    public class FlowEvaluationResult
    {
        public ViewFlowEnum ViewFlow { get; set; }
        public NavigationEnum Navigation { get; set; }
    }
}
