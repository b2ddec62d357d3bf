/*
 * Reduces a list of view flows to a single integer progress result, logging through the supplied
 * burn logger.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Common.Interfaces.FlowHelpers
{
    public interface IProgressResultEvaluator
    {
        int GetProgressResult(IBurnLogger burnLogger, List<IViewFlow> viewFlows);
    }
}
