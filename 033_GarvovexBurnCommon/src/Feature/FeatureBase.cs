/*
 * Holds the shared state of an installable feature: display text, conditions, a WiX Burn
 * RequestState and links to parent and child features. It offers two ways to change that state.
 * RefreshState evaluates a condition through an IConditionEvaluator and sets Present or Absent,
 * while SetRequestState assigns a given state. Both write to the logger, so Logger must be set
 * before either is called.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Interfaces;
using System.Collections.Generic;

namespace Garvovex.Burn.Common.Feature
{
    public abstract class FeatureBase
    {
        public IBurnLogger Logger;

        public string DisplayName { get; set; }
        public string Description { get; protected set; }

        public RequestState RequestState { get; set; }
        public string InitialInstallCondition { get; protected set; }
        public string ApplyCondition { get; protected set; }
        public bool Visibility { get; set; }
        public string EnabledCondition { get; set; }
        public bool IsImplicite { get; set; }
        public string ServiceName { get; set; }

        public string LogFolder { get; set; }

        public List<FeatureBase> Children { get; set; }
        public FeatureBase Parent { get; set; }

        protected FeatureBase(IBurnLogger logger)
        {
            Logger = logger;
        }

        public void RefreshState(IConditionEvaluator conditionEvaluator, string condition)
        {
            bool evaluate = conditionEvaluator.EvaluateCondition(condition);
            // The old state is kept so the log line can report a change, e.g. "state changed from
            // Absent to Present" when the condition now holds.
            RequestState requestState = RequestState;
            // A false condition gives Absent here, whereas FeatureSet.UpdateRequestState gives
            // None.
            RequestState = evaluate ? RequestState.Present : RequestState.Absent;
            string logPrefix = $"When evaluating condition {condition} in FeatureSet {DisplayName}";
            if (requestState != RequestState)
            {
                Logger.AppendToLog($"{logPrefix}, state changed from {requestState.ToString()} to {RequestState.ToString()}");
            }
            else
            {
                Logger.AppendToLog($"{logPrefix}, state did not change.");
            }
        }

        public virtual void SetRequestState(RequestState requestState)
        {
            // Returns early without logging when the state is unchanged, so only real changes
            // reach the log.
            if (RequestState == requestState)
            {
                return;
            }
            RequestState = requestState;

            Logger.AppendToLog($"The RequestState of {DisplayName} was updated. New state: {requestState.ToString()}");            
        }
    }
}
