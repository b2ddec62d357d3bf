/*
 * Forwards setup progress to the UI or the parent engine, and announces each package as it starts.
 * ReportProgress filters percentages against the last value shown, kept in
 * _latestProgressDisplayed, so the display moves only in one direction unless forced.
 * ReportPackageBegin classifies the package by trying three sources in turn: MSI related
 * operations, the feature handler's state, and whether the id looks like a braced GUID, which
 * marks a bundle registration. It then raises a display name built from feature data or string
 * resources.
 */
using Garvovex.Burn.App.Common.Converters;
using Garvovex.Burn.Common.Feature;
using Garvovex.Burn.Common.Interfaces;
using System;
using System.Collections.Generic;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.App.Common
{
    public class ProgressHandler : IProgressHandler
    {
        protected readonly IMessageHelper MessageHelper;
        protected readonly IEngine EngineProxy;
        protected readonly IBurnLogger Logger;
        protected readonly IFeatureHandler FeatureHandler;
        protected readonly IResourceHandler ResourceHandler;
        private readonly string _productName;
        private readonly string _installedVersion;
        /// <summary>
        /// Starts at 0 and is updated only after a value has actually been sent.
        /// </summary>
        private int _latestProgressDisplayed;

        public ProgressHandler(IMessageHelper messageHelper, IEngine engineProxy, IBurnLogger logger, IFeatureHandler featureHandler, IResourceHandler resourceHandler, string productName, string installedVersion)
        {
            MessageHelper = messageHelper;
            EngineProxy = engineProxy;
            Logger = logger;
            FeatureHandler = featureHandler;
            _productName = productName;
            _installedVersion = installedVersion;
            ResourceHandler = resourceHandler;
        }

        public void ReportProgress(int overallPercentage, bool isRollback, bool isEmbedded, bool forceUpdate = false)
        {
            // A true result here means skip. For example, after 40 was shown, a forward 40 is
            // dropped and 45 is sent. During rollback 35 is sent and 45 is dropped.
            if (ShouldReportProgress(overallPercentage, isRollback, forceUpdate))
            {
                return;
            }

            if (isEmbedded)
            {
                Logger.AppendToLog("Sent embedded progress: " + overallPercentage);
                // The same percentage is passed as both arguments.
                EngineProxy.SendEmbeddedProgress(overallPercentage, overallPercentage);
            }
            else
            {
                MessageHelper.RaiseProgress(overallPercentage);
            }
            _latestProgressDisplayed = overallPercentage;
        }

        public void ReportPackageBegin(string packageId, Dictionary<string, RelatedOperation> msiRelatedOperations, bool isPatch, LaunchAction pendingLaunchAction, bool shouldExecute, bool detectedDependent, bool relatedPatchDetected)
        {
            // Failures are logged and swallowed so package start never stops the engine callback.
            // A FormatException from a resource string is logged with its full stack trace, and
            // any other exception by message only.
            try
            {
                bool packageIsBundle = this.PackageNameIsGuid(packageId);
                ProgressTypeEnum progressType = GetProgressType(packageId, msiRelatedOperations, isPatch, pendingLaunchAction, detectedDependent, relatedPatchDetected, packageIsBundle);

                Logger.AppendToLog("ProgressType" + progressType.ToString());
                MessageHelper.RaiseProgressType(progressType);

                string packageName = GetPackageName2(packageId, packageIsBundle, detectedDependent, relatedPatchDetected);
                MessageHelper.RaisePackageName(packageName);
            }
            catch (FormatException fe)
            {
                Logger.AppendToLog(fe.ToString(), LogLevel.Error);
            }
            catch (Exception e)
            {
                Logger.AppendToLog(e.Message, LogLevel.Error);
            }
        }

        private ProgressTypeEnum GetProgressType(string packageId, Dictionary<string, RelatedOperation> msiRelatedOperations, bool isPatch, LaunchAction pendingLaunchAction, bool detectedDependent, bool relatedPatchDetected, bool packageIsBundle)
        {
            ProgressTypeEnum progressType = ProgressTypeEnum.None;

            // A related MSI operation takes precedence. Only MajorUpgrade produces a type here, so
            // every other operation falls through to the feature check.
            if (msiRelatedOperations.ContainsKey(packageId))
            {
                progressType = this.GetProgressTypeBasedOnMsiPackageRelatedOperations(msiRelatedOperations[packageId]);
            }
            if (progressType != ProgressTypeEnum.None)
            {
                return progressType;
            }
            if (FeatureHandler.FeatureSets.ContainsKey(packageId))
            {
                FeatureSet feature = FeatureHandler.FeatureSets[packageId] as FeatureSet;
                // Features that are not the concrete FeatureSet type get None.
                if (feature == null)
                {
                    return progressType;
                }
                if (!feature.IsPrerequisite)
                {
                    return FeatureStateToProgressTypeEnumConverter.Convert(feature.ActionState, isPatch, packageIsBundle);
                }
                // Prerequisites always show as the finalize step, whatever their action state.
                return ProgressTypeEnum.Finalize;
            }
            else
            {
                // A package with no feature entry and no GUID id gets None.
                if (!packageIsBundle)
                {
                    return progressType;
                }
                progressType = GetBundleProgressType(pendingLaunchAction, detectedDependent, relatedPatchDetected);
                MessageHelper.RaiseProgressType(progressType);
                return progressType;
            }
        }

        private static ProgressTypeEnum GetBundleProgressType(LaunchAction pendingLaunchAction, bool detectedDependent, bool relatedPatchDetected)
        {
            ProgressTypeEnum progressType;
            // A detected dependent wins over a patch. A patch counts only when the action is not
            // an uninstall.
            if (detectedDependent)
            {
                progressType = ProgressTypeEnum.DetectBundleDependent;
            }
            else if (relatedPatchDetected && pendingLaunchAction != LaunchAction.Uninstall)
            {
                progressType = ProgressTypeEnum.RegisterPatch;
            }
            else
            {
                progressType = ProgressTypeEnum.RegisterBundle;
            }
            return progressType;
        }

        public virtual string GetPackageName(string packageId)
        {
            // Returns an empty name when there is no feature handler or when the id is unknown.
            if (FeatureHandler != null)
            {
                if (FeatureHandler.FeatureSets.ContainsKey(packageId))
                {
                    return FeatureHandler.FeatureSets[packageId].DisplayName;
                }
            }
            return String.Empty;
        }

        protected virtual string GetPackageName2(string packageId, bool packageIsBundle, bool detectedDependent, bool relatedPatchDetected)
        {
            string packageName = GetPackageName(packageId);
            if (packageIsBundle)
            {
                // For bundles the feature name is replaced. A dependent shows no name, and
                // otherwise the registration text is used.
                packageName = detectedDependent ? string.Empty : GetBundlePackageName(relatedPatchDetected);
            }
            return packageName;
        }

        protected virtual string GetBundlePackageName(bool relatedPatchDetected)
        {
            string packageName;
            if (relatedPatchDetected)
            {
                packageName = ResourceHandler.GetStringResource("PRODUCTNAME_PATCH_REGISTRATION");
            }
            else
            {
                // The resource is used as a format string whose placeholder takes the installed
                // version, and the result is appended to the product name.
                packageName = _productName + string.Format(ResourceHandler.GetStringResource("PRODUCTNAME_BUNDLE_REGISTRATION"), _installedVersion);
            }
            return packageName;
        }

        protected virtual ProgressTypeEnum GetProgressTypeBasedOnMsiPackageRelatedOperations(RelatedOperation relatedOperation)
        {
            switch (relatedOperation)
            {
                case RelatedOperation.None:
                case RelatedOperation.Downgrade:
                case RelatedOperation.MinorUpdate:
                case RelatedOperation.Remove:
                case RelatedOperation.Install:
                case RelatedOperation.Repair:
                    Logger.AppendToLog("RelatedOperation: " + relatedOperation.ToString());
                    return ProgressTypeEnum.None;
                case RelatedOperation.MajorUpgrade:
                    return ProgressTypeEnum.PatchPackage;
                default:
                    throw new ArgumentOutOfRangeException("relatedOperation");
            }
        }
        protected virtual bool ShouldReportProgress(int overallPercentage, bool isRollback, bool forceUpdate)
        {
            // Without rollback the test reduces to overallPercentage <= last, and with rollback to
            // overallPercentage >= last. In either case forceUpdate turns the skip off.
            if ((overallPercentage <= _latestProgressDisplayed || isRollback) && (overallPercentage >= _latestProgressDisplayed || !isRollback))
            {
                return !forceUpdate;
            }
            return false;
        }

        public bool PackageNameIsGuid(string packageId)
        {
            bool isGuid = false;
            if (packageId.Length == 38) // If the packageId is a guid grouped with {}, for example {696B9H37-3C84-195A-95B1-4838AA191A52}
            {
                // The first and last characters are dropped without checking that they are braces,
                // and the remaining 36 characters must parse as a GUID. The id must not be null,
                // since Length is read first.
                string packageIdWithoutBrackets = packageId.Substring(1, packageId.Length - 2);
                Guid valueOut;

                if (Guid.TryParse(packageIdWithoutBrackets, out valueOut))
                {
                    isGuid = true;
                }
            }
            return isGuid;
        }
    }
}
