/*
 * Manages named feature sets against WiX Burn states: it sets request and package states by key,
 * refreshes them and evaluates them for a launch action.
 */
using System.Collections.Generic;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Config.Bundle;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IFeatureHandler
    {
        Dictionary<string, IFeatureSet> FeatureSets { get; }
        bool FeatureExists(string featureSet);
        void SetFeatureRequestState(string key, RequestState requestState);
        void SetPackageState(string key, PackageState packageState);
        void RefreshFeatureStates();
        void Evaluate(LaunchAction action);
        /// <summary>
        /// This overload adds a flag that decides whether request states are used in the
        /// evaluation.
        /// </summary>
        void Evaluate(LaunchAction action, bool useRequestStates);
        /// <summary>
        /// Evaluates against an explicit list of target MSI entities.
        /// </summary>
        void EvaluateUsingTargetStates(LaunchAction launchAction, List<TargetMsiEntity> targetMsis);
        void InitializeSilentSetupFeatureStates(LaunchAction pendingLaunchAction);
        void HandleBaseBundleConfiguration(BaseCommandLineArguments configuration, LaunchAction launchAction);
        RequestState GetRequestStateFromPackageState(PackageState packageState);
        bool IsPresentOrSuperseeded(PackageState packageState);
    }
}
