/*
 * Checks version rules, and each check returns an ErrorConfiguration describing the block.
 */
using System;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Config;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IVersionBlocker
    {
        ErrorConfiguration BlockOnFailingSpecificVersionRequirements(Version version);
        ErrorConfiguration BlockOnFailingMinimumVersionRequirement(Version version);
        ErrorConfiguration BlockIfAllUpgradesDisabled(Version version, string msiPackageName = null);
        /// <summary>
        /// Unlike the other checks, this one takes the current version as a string and also weighs
        /// the Burn RelatedOperation and a patch flag.
        /// </summary>
        ErrorConfiguration BlockIfNonPatchMinorUpgrade(string currentVersion, RelatedOperation relatedOperation, bool isPatch);
    }
}
