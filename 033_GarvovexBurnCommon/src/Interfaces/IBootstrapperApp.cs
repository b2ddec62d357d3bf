/*
 * Services the installer's views use from the running bootstrapper application. It supplies
 * product and existing-setup data, logging, resources, features and the node type. It also gives
 * control over the launch action, cancel, rollback and the exit button. ExitValue is an int, so
 * ExitCodes members need a cast.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IBootstrapperApp
    {
        ProductConfig ProductConfig { get; }
        ExistingSetupEntity ExistingSetup { get; }
        int ExitValue { get; set; }
        IResourceHandler ResourceHandler { get; }
        string BundleTempDirectory { get; }
        int PackageCount { get; }
        IBurnLogger Logger { get; }
        void SetPendingLaunchAction(LaunchAction launchAction);
        void ApplyLaunchAction(LaunchAction launchAction);
        bool RollBack();
        bool Cancel();
        void ToggleExitButton(bool enabled);
        Dictionary<string, IFeatureSet> GetAllFeatures();
        string ExistingPostgreSqlBinDir { get; }
        IRimNodeTypeManager RimNodeTypeManager { get; set; }
        ImageSource ProductImage { get; }
    }
}
