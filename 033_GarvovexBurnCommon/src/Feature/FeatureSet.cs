/*
 * Extends the feature base with an MSI package name, package and action states, a prerequisite
 * flag and a condition evaluator kept for later use. The full constructor stores every setting and
 * then evaluates the initial install condition at once, forcing evaluation even for visible
 * features. UpdateRequestState and Evaluate both call that evaluator, and only the full
 * constructor sets it, so they need an object built by that constructor.
 */
using System;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Feature
{
    public class FeatureSet : FeatureBase, IFeatureSet
    {
        private readonly IConditionEvaluator _conditionEvaluator;

        public string MsiPackageName { get; private set; }
        public PackageState PackageState { get; set; }
        public ActionState ActionState { get; set; }

        public FeatureSet(IBurnLogger logger) : base(logger)
        {
        }

        /// <param name="logger">Logger</param>
        /// <param name="msiPackageName"></param>
        public FeatureSet(IBurnLogger logger, string msiPackageName) : base(logger)
        {
            MsiPackageName = msiPackageName;
        }

        public FeatureSet(IBurnLogger logger, bool visibility, string displayName) : base(logger)
        {
            Visibility = visibility;
            DisplayName = displayName;
        }

        /// <summary>
        /// Constructor with a String condition
        /// </summary>
        public FeatureSet(IBurnLogger logger, string msiPackageName, string displayName, string description, bool visibility, string enabledCondition, string initialInstallCondition, string applyCondition, IConditionEvaluator conditionEvaluator, bool isImplicite, bool isPrerequisite, string serviceName, string logFolder)
            : base(logger)
        {
            MsiPackageName = msiPackageName;
            // A null display name falls back to the package name, so the feature still has a label
            // in the log lines written by the base class.
            DisplayName = displayName ?? MsiPackageName;
            Description = description;
            Visibility = visibility;
            EnabledCondition = enabledCondition;
            InitialInstallCondition = initialInstallCondition;
            ApplyCondition = applyCondition;
            _conditionEvaluator = conditionEvaluator;
            IsImplicite = isImplicite;
            IsPrerequisite = isPrerequisite;
            ServiceName = serviceName;
            LogFolder = logFolder;

            // Runs last, after _conditionEvaluator and Visibility are assigned, because
            // UpdateRequestState reads both; forceEvaluate makes visible features take their
            // initial state from the condition too.
            UpdateRequestState(InitialInstallCondition, true);
        }


        public bool IsPrerequisite { get; set; }

        public void UpdateRequestState(string condition, bool forceEvaluate = false)
        {
            // Null or empty conditions change nothing. A visible feature is re-evaluated only when
            // forceEvaluate is true; e.g. with Visibility true and forceEvaluate false the state
            // stays as it is. A false condition gives None, and SetRequestState logs only if the
            // state actually changes.
            if (!string.IsNullOrEmpty(condition) && (!Visibility || forceEvaluate))
            {
                SetRequestState(_conditionEvaluator.EvaluateCondition(condition) ? RequestState.Present : RequestState.None);
            }
        }

        /// <summary>
        /// Evaluates the input condition.
        /// </summary>
        public bool Evaluate(string condition)
        {
            return _conditionEvaluator.EvaluateCondition(condition);
        }
    }
}
