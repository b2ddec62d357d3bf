/*
 * Reports install progress and package starts, and resolves package ids to display names.
 */
using System.Collections.Generic;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IProgressHandler
    {
        /// <summary>
        /// forceUpdate defaults to false; the two flags mark progress that belongs to a rollback or
        /// an embedded run.
        /// </summary>
        void ReportProgress(int overallPercentage, bool isRollback, bool isEmbedded, bool forceUpdate = false);
        string GetPackageName(string packageId);
        /// <summary>
        /// Takes Burn's related operations keyed by string, plus the launch action and patch and
        /// dependency flags.
        /// </summary>
        void ReportPackageBegin(string packageId, Dictionary<string, RelatedOperation> msiRelatedOperations, bool isPatch, LaunchAction pendingLaunchAction, bool shouldExecute, bool detectedDependent, bool relatedPatchDetected);
        bool PackageNameIsGuid(string packageId);
    }
}
