/*
 * Tracks every package of the bundle as a feature set keyed by package id, and works out what each
 * one should be asked to do for a launch action. Package states are recorded through
 * SetPackageState, and request states are then chosen by one of several passes.
 * InitializeSilentSetupFeatureStates resets all features, HandleBaseBundleConfiguration applies
 * command-line add and remove lists, Evaluate assigns states per launch action,
 * EvaluateUsingTargetStates promotes selected features to repair, and RefreshFeatureStates re-runs
 * apply conditions. All of these read and write the shared FeatureSets dictionary. Unknown keys
 * make most lookups throw.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.App.Common;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Feature;
using Garvovex.Burn.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Burn.Common.Config.Bundle;

namespace Garvovex.Burn.App.Common
{
    public class FeatureHandler : IFeatureHandler
    {
        private readonly IBurnLogger _logger;
        private readonly IPropertyHandler _propertyHandler;
        private readonly IResourceHandler _resourceHandler;
        public IRimNodeTypeManager RimNodeTypeManager { get; private set; }
        /// <summary>
        /// Keyed by package id and created empty by the constructor. The setter is private but the
        /// dictionary itself is public, so every lookup below depends on entries whose keys match
        /// the ids the engine reports.
        /// </summary>
        public Dictionary<string, IFeatureSet> FeatureSets { get; private set; }

        public FeatureHandler(IBurnLogger logger, IPropertyHandler propertyHandler, IResourceHandler resourceHandler)
        {
            this.FeatureSets = new Dictionary<string, IFeatureSet>();
            _logger = logger;
            _propertyHandler = propertyHandler;
            _resourceHandler = resourceHandler;
        }

        public bool FeatureExists(string featureSet)
        {
            return this.FeatureSets.ContainsKey(featureSet);
        }

        public void SetFeatureRequestState(string key, RequestState requestState)
        {
            IFeatureSet featureSet;
            // An unknown key is not ignored: the resource message ERROR_UNEXPECTED_PACKAGE is
            // formatted with the key, written to the log and thrown as a plain Exception.
            if (this.FeatureSets.TryGetValue(key, out featureSet))
            {
                SetFeatureState(key, requestState, featureSet);
                return;
            }
            string text = string.Format(_resourceHandler.GetStringResource("ERROR_UNEXPECTED_PACKAGE"), key);
            _logger.AppendToLog(text);
            throw new Exception(text);
        }

        public void InitializeSilentSetupFeatureStates(LaunchAction pendingLaunchAction)
        {
            _logger.AppendToLog("Calling InitializeSilentSetupFeatureStates with the launch action " + pendingLaunchAction.ToString());
            // This branch only writes a log line and changes nothing; the reset below runs for any
            // action.
            if (pendingLaunchAction == LaunchAction.Uninstall || pendingLaunchAction == LaunchAction.Repair || pendingLaunchAction == LaunchAction.Modify || pendingLaunchAction == LaunchAction.Install)
            {
                _logger.AppendToLog("Initializing feature request states.");
            }
            // Logs the states as they were before the reset, so the log shows what was
            // overwritten.
            foreach (IFeatureSet feature in this.FeatureSets.Values)
            {
                _logger.AppendToLog(string.Format("Feature named {0} have the request state {1} and the package state is {2}", feature.DisplayName, feature.RequestState, feature.PackageState));
            }
            // Assigns RequestState directly rather than through SetRequestState or
            // SetFeatureState, so these changes produce no per-feature transition log. Actions not
            // listed in the switch leave every feature as it was.
            foreach (IFeatureSet current in this.FeatureSets.Values)
            {
                switch (pendingLaunchAction)
                {
                    case LaunchAction.Modify:
                    case LaunchAction.Repair:
                        // An installed or cached feature is re-laid, and an absent one is left
                        // alone, for example PackageState Absent gives None.
                        current.RequestState = ((current.PackageState != PackageState.Absent) ? RequestState.Repair : RequestState.None);
                        break;
                    case LaunchAction.Install:
                        // On a fresh install only features marked IsImplicite are requested; the
                        // rest wait for the add list.
                        current.RequestState = (current.IsImplicite ? RequestState.Present : RequestState.None);
                        break;
                    case LaunchAction.Uninstall:
                        current.RequestState = RequestState.Absent;
                        break;
                }
            }
        }

        public void HandleBaseBundleConfiguration(BaseCommandLineArguments configuration, LaunchAction launchAction)
        {
            List<string> featuresToRemove = configuration.GetFeaturesToRemove();
            List<string> featuresToAdd = configuration.GetFeaturesToAdd();

            // The reset runs only when the command line names at least one feature, so an empty
            // configuration keeps whatever states were already set.
            if (featuresToAdd.Count > 0 || featuresToRemove.Count > 0)
            {
                this.InitializeSilentSetupFeatureStates(launchAction);
            }

            // Removals run before additions, so a name in both lists ends as Present.
            this.RemoveFeatures(featuresToRemove);
            this.AddFeatures(featuresToAdd);
        }

        private void AddFeatures(IEnumerable<string> featuresToAdd)
        {
            foreach (string text in featuresToAdd)
            {
                // Uses the indexer, so a name that is not a key throws KeyNotFoundException
                // instead of the logged resource error used by SetFeatureRequestState.
                this.FeatureSets[text].SetRequestState(RequestState.Present);
            }
        }

        private void RemoveFeatures(IEnumerable<string> removeFeaturesList)
        {
            foreach (string text in removeFeaturesList)
            {
                this.FeatureSets[text].SetRequestState(RequestState.Absent);
            }
        }

        public void SetPackageState(string key, PackageState packageState)
        {
            // This one package id is skipped without a lookup, so it never reaches the
            // unexpected-package exception even though it may have no entry.
            if (key == "NetFx48Full")
            {
                return;
            }
            IFeatureSet featureSet;
            if (this.FeatureSets.TryGetValue(key, out featureSet))
            {
                featureSet.PackageState = packageState;
                return;
            }
            string text = string.Format(_resourceHandler.GetStringResource("ERROR_UNEXPECTED_PACKAGE"), key);
            _logger.AppendToLog(text);
            throw new Exception(text);
        }

        private void SetFeatureState(string key, RequestState requestState, IFeatureSet featureSet)
        {
            // The old state is read before SetRequestState so the log line can show the
            // transition, for example "Old state: Present, new state: Repair".
            RequestState oldRequestState = featureSet.RequestState;
            featureSet.SetRequestState(requestState);
            _logger.AppendToLog("SetupRequest updated - " + key + ". Old state: " + oldRequestState.ToString() + ", new state: " + requestState.ToString());
        }
        public void RefreshFeatureStates()
        {
            foreach (KeyValuePair<string, IFeatureSet> current in this.FeatureSets)
            {
                IFeatureSet value = current.Value;
                string text = value.ApplyCondition;
                // Only hidden features that have a non-empty apply condition are re-evaluated;
                // visible ones keep their user-chosen state.
                if (!string.IsNullOrEmpty(text) && !value.Visibility)
                {
                    // A new ConditionEvaluator is built for each feature over this handler and the
                    // property handler, so conditions can refer to other features and to engine
                    // variables.
                    value.RefreshState(new ConditionEvaluator(this, _propertyHandler), text);
                }
            }
        }

        public void Evaluate(LaunchAction action)
        {
            // Defaults to deriving states from package states rather than from the current request
            // states.
            Evaluate(action, false);
        }

        public void Evaluate(LaunchAction action, bool useRequestStates)
        {
            switch (action)
            {
                case LaunchAction.Modify:
                    {
                        // Non-prerequisite features are handled here; prerequisites are handled in
                        // the second loop after all of them.
                        foreach (KeyValuePair<string, IFeatureSet> current in this.FeatureSets.Where((KeyValuePair<string, IFeatureSet> x) => !x.Value.IsPrerequisite))
                        {
                            RequestState requestState;
                            if (useRequestStates)
                            {
                                RequestState currentRequestState = current.Value.RequestState;
                                // Both sides must be Present, since the state derived from the
                                // package must equal a request state that is itself Present.
                                // Package Present with request Present becomes Repair; package
                                // Absent with request Present stays Present, so the feature gets
                                // installed.
                                if (GetRequestStateFromPackageState(current.Value.PackageState) == current.Value.RequestState && currentRequestState == RequestState.Present)
                                {
                                    requestState = RequestState.Repair;
                                }
                                else
                                {
                                    requestState = currentRequestState;
                                }
                            }
                            else
                            {
                                // Maps the installed state straight to a request state: Present
                                // becomes Repair, Absent stays Absent, Cached becomes Cache, and
                                // Unknown or Superseded become None.
                                RequestState requestStateFromPackageState = this.GetRequestStateFromPackageState(current.Value.PackageState);
                                if (requestStateFromPackageState == RequestState.Present)
                                {
                                    requestState = RequestState.Repair;
                                }
                                else
                                {
                                    requestState = requestStateFromPackageState;
                                }
                            }
                            this.SetFeatureState(current.Key, requestState, current.Value);
                        }
                        // Prerequisites are not forced to a state; each one re-applies its own
                        // ApplyCondition.
                        foreach (KeyValuePair<string, IFeatureSet> prerequisite in from x in this.FeatureSets
                                                                               where x.Value.IsPrerequisite
                                                                               select x)
                        {
                            prerequisite.Value.UpdateRequestState(prerequisite.Value.ApplyCondition, false);
                        }
                        break;
                    }
                case LaunchAction.Install:
                    {
                        // On install every feature, prerequisites included, derives its state from
                        // its apply condition.
                        foreach (KeyValuePair<string, IFeatureSet> feature in this.FeatureSets)
                        {
                            feature.Value.UpdateRequestState(feature.Value.ApplyCondition, false);
                        }
                        break;
                    }
                case LaunchAction.Uninstall:
                    {
                        // Only non-prerequisites are removed; prerequisites keep their current
                        // request state.
                        foreach (KeyValuePair<string, IFeatureSet> feature in from x in this.FeatureSets
                                                                               where !x.Value.IsPrerequisite
                                                                               select x)
                        {
                            this.SetFeatureState(feature.Key, RequestState.Absent, feature.Value);
                        }
                        break;
                    }
                case LaunchAction.Repair:
                    {
                        foreach (KeyValuePair<string, IFeatureSet> feature in from x in this.FeatureSets
                                                                               where !x.Value.IsPrerequisite
                                                                               select x)
                        {
                            // Only an absent package is skipped. Unknown, Superseded, Cached and
                            // Present all become Repair, because only Absent maps to
                            // RequestState.Absent.
                            RequestState requestState = (this.GetRequestStateFromPackageState(feature.Value.PackageState) == RequestState.Absent) ? RequestState.None : RequestState.Repair;
                            this.SetFeatureState(feature.Key, requestState, feature.Value);
                        }
                        foreach (KeyValuePair<string, IFeatureSet> prerequisite in from x in this.FeatureSets
                                                                               where x.Value.IsPrerequisite
                                                                               select x)
                        {
                            // Prerequisites are never touched by a repair.
                            this.SetFeatureState(prerequisite.Key, RequestState.None, prerequisite.Value);
                        }
                        break;
                    }
                default:
                    // Any other action, for example Layout, is logged and rejected.
                    _logger.AppendToLog("LaunchAction " + action.ToString() + " unhandled by Evaluate.");
                    throw new ArgumentOutOfRangeException("action");
            }
        }

        public void EvaluateUsingTargetStates(LaunchAction launchAction, List<TargetMsiEntity> targetMsis)
        {
            foreach (var targetMsi in targetMsis)
            {
                // Matches by exact, case-sensitive key equality. Each target's PackageId is
                // expected to be present in FeatureSets, because the result's Value is
                // dereferenced at once.
                var feature = this.FeatureSets.FirstOrDefault(x => x.Key.Equals(targetMsi.PackageId));
                // A feature that is requested Present but would get no action is switched to
                // Repair. Every other combination is only logged.
                if (feature.Value.RequestState == RequestState.Present && feature.Value.ActionState == ActionState.None)
                {
                    this.SetFeatureState(feature.Key, RequestState.Repair, feature.Value);
                }
                else
                {
                    _logger.AppendToLog("Feature: " + feature.Key + " has requestState " + feature.Value.RequestState + " and actionState " + feature.Value.ActionState);
                }
            }
        }

        public RequestState GetRequestStateFromPackageState(PackageState packageState)
        {
            // Translates a detected package state into the request state that keeps it as it is.
            // Any state not listed here throws ArgumentOutOfRangeException, which also aborts
            // Evaluate.
            switch (packageState)
            {
                case PackageState.Unknown:
                case PackageState.Superseded:
                    return RequestState.None;
                case PackageState.Absent:
                    return RequestState.Absent;
                case PackageState.Cached:
                    return RequestState.Cache;
                case PackageState.Present:
                    return RequestState.Present;
                default:
                    throw new ArgumentOutOfRangeException("packageState");
            }
        }

        public bool IsPresentOrSuperseeded(PackageState packageState)
        {
            // Treats a superseded package the same as an installed one; Cached and Absent give
            // false.
            return packageState == PackageState.Present || packageState == PackageState.Superseded;
        }
    }
}
