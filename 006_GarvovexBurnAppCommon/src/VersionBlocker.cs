/*
 * Decides whether setup must stop because of configured upgrade rules, given the version of, or
 * the operation on, an already installed product. Each check reads only the enabled entries of the
 * condition list supplied at construction. A check returns either an ErrorConfiguration carrying a
 * localized message and the system-requirements-not-met exit code, or null to let setup continue.
 * Every check returns null when the display mode is Embedded, so nothing is blocked in that mode.
 * The checks share no state beyond the constructor arguments, so the caller chooses which ones to
 * run and in what order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.App.Common
{
    public class VersionBlocker : IVersionBlocker
    {
        private readonly IResourceHandler _resourceHandler;
        private readonly IBurnLogger _logger;
        private readonly Display _display;
        private readonly string _productName;
        /// <summary>
        /// Rules consulted by every check, kept as the reference passed in; only entries with
        /// Enabled set take part.
        /// </summary>
        private readonly List<UpgradeCondition> _upgradeConditions;

        public VersionBlocker(List<UpgradeCondition> upgradeConditions, IResourceHandler resourceHandler, IBurnLogger logger, Display display, string productName)
        {
            _resourceHandler = resourceHandler;
            _logger = logger;
            _display = display;
            _productName = productName;
            _upgradeConditions = upgradeConditions;
        }

        /// <summary>
        /// Blocks any upgrade when an enabled NoUpgradesFlag rule exists, whatever the version,
        /// which only appears in the message; a non-null msiPackageName only adds an error log
        /// line.
        /// </summary>
        public ErrorConfiguration BlockIfAllUpgradesDisabled(Version version, string msiPackageName = null)
        {
            // Do not act while the installation is running embedded.
            if (_display == Display.Embedded)
            {
                return null;
            }

            //If upgrades are not allowed -> block upgrade.
            if (_upgradeConditions.Where(x=>x.Enabled).Any(x => x.UpgradeConditionType == UpgradeConditionEnum.NoUpgradesFlag))
            {
                if (msiPackageName != null)
                {
                    _logger.AppendToLog("Error: This package does not support upgrades and an existing version of " + msiPackageName + " has been found. Hence, the setup will be aborted.", LogLevel.Error);
                }

                // Show the system requirements error message containing a link for more information.
                return new ErrorConfiguration(string.Format(_resourceHandler.GetStringResource("ERROR_NO_UPGRADES_SUPPORTED"), _productName, version), BootstrapperApplicationErrorTypes.FileError, ExitCodes.ErrorSystemRequirementsNotMet);
            }

            return null;
        }

        /// <summary>
        /// Blocks only a minor update from a non-patch package, and only when an enabled
        /// AllowOnlyPatchUpgradesFlag rule exists; patches, major upgrades and every other related
        /// operation pass.
        /// </summary>
        public ErrorConfiguration BlockIfNonPatchMinorUpgrade(string currentVersion, RelatedOperation relatedOperation, bool isPatch)
        {
            // Do not act while the installation is running embedded.
            if (_display == Display.Embedded)
            {
                return null;
            }

            if (relatedOperation != RelatedOperation.MinorUpdate || isPatch)
            {
                return null;
            }

            //unsupported non patch upgrade if no non-patch upgrades allowed and only patch upgrades are allowed
            if (!_upgradeConditions.Where(x => x.Enabled).Any(x => x.UpgradeConditionType == UpgradeConditionEnum.AllowOnlyPatchUpgradesFlag))
            {
                return null;
            }

            // Unlike the no-upgrades check, this path always logs before returning the error.
            _logger.AppendToLog("Error: An existing version of " + _productName + " has been detected. This upgrade is meant to be done using patching. Hence, the setup will be aborted. Please download and run the Update package with this version (" + currentVersion + ") instead.", LogLevel.Error);

            // Show the system requirements error message containing a link for more information.
            return new ErrorConfiguration(string.Format(_resourceHandler.GetStringResource("ERROR_NO_NON_PATCH_UPGRADES_ARE_SUPPORTED"), currentVersion), BootstrapperApplicationErrorTypes.FileError, ExitCodes.ErrorSystemRequirementsNotMet);
        }

        public ErrorConfiguration BlockOnFailingSpecificVersionRequirements(Version version)
        {
            // Do not act while the installation is running embedded.
            if (_display == Display.Embedded)
            {
                return null;
            }

            //if version is blocked it is not allowed
            var specVersionInfo =
                _upgradeConditions
                .Where(x=>x.UpgradeConditionType == UpgradeConditionEnum.SpecificVersionNotAllowed && x.Enabled)
                .FirstOrDefault(ver => ver.Version.Equals(version));

            if (specVersionInfo != null)
            {
                // IsUnsupportedPatch picks the patch wording or the upgrade wording; both formats
                // receive the product name, the installed version and the rule's version, and the
                // two versions are equal here.
                var resourceStr = specVersionInfo.IsUnsupportedPatch
                    ? _resourceHandler.GetStringResource("ERROR_PATCH_FROM_VERSION_DISABLED")
                    : _resourceHandler.GetStringResource("ERROR_UPGRADE_FROM_VERSION_DISABLED");

                return new ErrorConfiguration(
                    string.Format(resourceStr, 
                    _productName, version, specVersionInfo.Version), BootstrapperApplicationErrorTypes.FileError, ExitCodes.ErrorSystemRequirementsNotMet);
            }

            return null;
        }

        public ErrorConfiguration BlockOnFailingMinimumVersionRequirement(Version version)
        {
            // Do not act while the installation is running embedded.
            if (_display == Display.Embedded)
            {
                return null;
            }

            // Takes the first enabled BlockingMinVersion rule above the installed version in list
            // order, not the highest one; with rules listed as 4.0 then 3.0 and 2.0 installed, the
            // message names 4.0, while with 3.5 installed only 4.0 qualifies.
            Version minimumVersion = _upgradeConditions
                .Where(x => x.UpgradeConditionType == UpgradeConditionEnum.BlockingMinVersion && x.Enabled)
                .Where(x => x.Version > version)
                .FirstOrDefault()?.Version; 

            // Employ version blocking only if the existing product version is less than the required minimum.
            if (minimumVersion != null)
            {
                return new ErrorConfiguration(string.Format(_resourceHandler.GetStringResource("ERROR_UPGRADE_MINIMUM_EXISTING_VERSION_REQUIREMENT_NOT_MET"), _productName, version, minimumVersion), BootstrapperApplicationErrorTypes.FileError, ExitCodes.ErrorSystemRequirementsNotMet);
            }

            return null;
        }
    }
}
