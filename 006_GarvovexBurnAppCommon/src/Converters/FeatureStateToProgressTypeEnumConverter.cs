/*
 * Maps a Burn package action state to the progress category shown to the user. Convert picks one
 * of two mappings depending on whether the package is a patch, and patch uninstalls are further
 * split by whether the target is a bundle. For standalone packages, states with no progress
 * meaning report None. Any state that neither mapping lists raises ArgumentOutOfRangeException.
 */
using System;
using Garvovex.Burn.Common.Enums;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.App.Common.Converters
{
    public static class FeatureStateToProgressTypeEnumConverter
    {
        public static ProgressTypeEnum Convert(ActionState actionState, bool isPatch, bool isBundle)
        {
            // The standalone mapping is seeded with None, which is what it returns for states that
            // only break out of its switch; isBundle is ignored on that path.
            return isPatch ? ConvertPatchPackage(actionState, isBundle) : ConvertStandalonePackage(actionState, ProgressTypeEnum.None);
        }

        private static ProgressTypeEnum ConvertPatchPackage(ActionState actionState, bool isBundle)
        {
            switch (actionState)
            {
                case ActionState.Uninstall:
                    return isBundle ? ProgressTypeEnum.UninstallPatchBundle : ProgressTypeEnum.UninstallPatchPackage;
                case ActionState.Install:
                    return ProgressTypeEnum.InstallPatch;
                default:
                    // Patch packages accept only Install and Uninstall, so for example Repair or
                    // Modify on a patch throws here instead of mapping to Repair.
                    throw new ArgumentOutOfRangeException("actionState patch");
            }
        }

        private static ProgressTypeEnum ConvertStandalonePackage(ActionState actionState, ProgressTypeEnum progressType)
        {
            switch (actionState)
            {
                case ActionState.None:
                case ActionState.AdminInstall:
                case ActionState.MinorUpgrade:
                case ActionState.MajorUpgrade:
                    // These states leave the seeded value untouched, so through Convert they
                    // report None.
                    break;
                case ActionState.Uninstall:
                    progressType = ProgressTypeEnum.Uninstall;
                    break;
                case ActionState.Install:
                    progressType = ProgressTypeEnum.Install;
                    break;
                case ActionState.Modify:
                case ActionState.Repair:
                    progressType = ProgressTypeEnum.Repair;
                    break;
                case ActionState.Patch:
                    progressType = ProgressTypeEnum.InstallPatch;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("actionState standalone");
            }
            return progressType;
        }
    }
}
