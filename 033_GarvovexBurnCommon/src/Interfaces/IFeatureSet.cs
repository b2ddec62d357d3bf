/*
 * One feature tied to an MSI package. It holds its Burn request, package and action states,
 * display text, and conditions kept as strings.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IFeatureSet
    {
        bool Visibility { get; set; }
        string EnabledCondition { get; set; }
        RequestState RequestState { get; set; }
        PackageState PackageState { get; set; }
        ActionState ActionState { get; set; }
        string DisplayName { get; set; }
        string Description { get; }
        string ApplyCondition { get; }
        string MsiPackageName { get; }
        bool IsImplicite { get; set; }
        bool IsPrerequisite { get; set; }
        string ServiceName { get; set; }
        string LogFolder { get; set; }
        /// <summary>
        /// Conditions are plain strings here; RefreshState takes an explicit IConditionEvaluator
        /// instead.
        /// </summary>
        bool Evaluate(string condition);
        /// <summary>
        /// forceEvaluate defaults to false, so callers must opt in to forcing.
        /// </summary>
        void UpdateRequestState(string condition, bool forceEvaluate = false);
        void RefreshState(IConditionEvaluator conditionEvaluator, string condition);
        void SetRequestState(RequestState requestState);
    }
}
