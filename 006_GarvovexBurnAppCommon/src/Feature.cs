/*
 * Defines a feature whose request state starts as Present or Absent, depending on whether its
 * initial install condition evaluates to true.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Feature;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.App.Common
{
    internal class Feature : FeatureBase
    {
        public Feature(IBurnLogger logger) : base(logger)
        {
        }

        public Feature(IBurnLogger logger, string displayName, string description, bool visibility, string initialInstallCondition,
                      string applyCondition, FeatureBase parent, ConditionEvaluator conditionEvaluator) : base(logger)
        {
            DisplayName = displayName;
            Description = description;
            Visibility = visibility;
            InitialInstallCondition = initialInstallCondition;
            ApplyCondition = applyCondition;
            Parent = parent;

            // Evaluated once, at construction. A condition of "1 = 1" gives Present and "1 = 2"
            // gives Absent; an evaluation error propagates out of the constructor.
            RequestState = conditionEvaluator.EvaluateCondition(initialInstallCondition) ? RequestState.Present : RequestState.Absent;
        }
    }
}
