using System;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Burn.Common.CommandLine;
using Garvovex.Burn.Common.CommandValidators;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Exceptions;
using Garvovex.Burn.Common.Managers;
using Garvovex.Burn.Common.Sense.Config;
using Garvovex.Burn.Common.Sense.Config.Bundle;
using Garvovex.Burn.Flow.Sense.Desktop;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace Garvovex.Burn.App.Sense.Desktop.Tests
{
    /// <summary>
    /// The desktop installer's command line as the bootstrapper handles it: parsed against the
    /// switches of DesktopCommandLineArguments, checked by the validators of 033, turned into the
    /// arguments object and mapped onto the MSI properties.
    /// </summary>
    public class CommandLineTests
    {
        /// <summary>
        /// hasUi false means a silent run, which requires accepteula=1.
        /// </summary>
        private static DesktopCommandLineArguments Parse(LaunchAction launchAction, bool hasUi, params string[] arguments)
        {
            var flowTools = new TestFlowTools();
            // The validators that the desktop switches name (the bootstrapper creates all of 033's).
            var validators = new ICommandValidator[]
            {
                new IsBooleanValidator(flowTools), new NoUpgradeAllowedValidator(flowTools), new NotUninstallValidator(flowTools), new SilentRequiredValidator(flowTools),
                new OnlyValidIfInstallOrUpgradeValidator(flowTools), new OnlyValidIfModifyOrInstallValidator(flowTools), new OnlyValidIfModifyOrUpgradeValidator(flowTools)
            };
            var productConfig = new ProductConfig { PendingLaunchAction = launchAction };
            var manager = new CommandLineManager(productConfig, hasUi, arguments.ToList(), new CommandValidatorFactory(validators), new CommandLineParser(),
                typeof(DesktopCommandLineArguments), flowTools.ResourceHandler);
            return CommandHelper.CreateConfiguration<DesktopCommandLineArguments>(manager.ParseCommandLine());
        }

        [Fact]
        public void SilentInstallCommandLineSetsTheDesktopMsiProperties()
        {
            // bundleinstall=dashboard selects the dashboard bundle only.
            var arguments = Parse(LaunchAction.Install, false, "accepteula=1", @"installdir=C:\Apps\Sense", @"storagepath=D:\Sense", "desktopshortcut=0", "bundleinstall=dashboard");
            var properties = new DesktopMsiProperties("[LocalAppDataFolder]Programs", "[PersonalFolder]Garvovex", false, false, "1");

            new DesktopCommandLineToMsiPropertyMapper().RetrieveCommandLine(arguments, properties);

            Assert.Equal(@"C:\Apps\Sense", properties.Installdir);
            Assert.Equal(@"D:\Sense", properties.Storagedir);
            Assert.False(properties.DesktopShortcuts);
            Assert.True(properties.InstallDashboardBundle);
            Assert.False(properties.InstallVisualizationBundle);
            // installdir is also handed on as the INSTALLDIR property.
            Assert.Equal(@"C:\Apps\Sense", arguments.GetPropertiesToAdd()["INSTALLDIR"]);
        }

        /// <summary>
        /// Bundle names may be given as prefixes, as "dash,vi" shows. An empty bundle list selects
        /// neither bundle, and "off" turns shortcuts off.
        /// </summary>
        [Theory]
        [InlineData("visualization", "", false, true, true)]
        [InlineData("dash,vi", "yes", true, true, true)]
        [InlineData("", "off", false, false, false)]
        public void BundlesAndShortcutsFollowTheirArguments(string bundleInstall, string desktopShortcut, bool dashboard, bool visualization, bool shortcuts)
        {
            var properties = new DesktopMsiProperties("dir", "storage", false, false, true);

            new DesktopCommandLineToMsiPropertyMapper().RetrieveCommandLine(new DesktopCommandLineArguments { BundleInstall = bundleInstall, CreateDesktopShortcuts = desktopShortcut }, properties);

            Assert.Equal((dashboard, visualization, shortcuts), (properties.InstallDashboardBundle, properties.InstallVisualizationBundle, properties.DesktopShortcuts));
            // Installdir keeps its constructor value when no installdir argument is given.
            Assert.Equal("dir", properties.Installdir);
        }

        [Fact]
        public void UnknownArgumentIsRefusedWithAPointerToTheHelp()
        {
            // The unknown switch is refused even with a UI.
            var exception = Assert.Throws<CommandLineException>(() => Parse(LaunchAction.Install, true, "installdir=C:\\x", "nosuchswitch=1"));
            Assert.Contains("/?", exception.Message);
        }

        [Fact]
        public void SilentInstallWithoutAcceptedEulaIsRefused()
        {
            var exception = Assert.Throws<ArgumentException>(() => Parse(LaunchAction.Install, false, "accepteula=0", "installdir=C:\\x"));
            // The message is the resource key itself.
            Assert.Equal("COMMAND_LINE_ARGUMENT_ACCEPT_EULA_MISSING", exception.Message);
        }

        [Fact]
        public void SwitchOutsideItsLaunchActionFailsItsValidator()
        {
            // storagepath is allowed only for modify or install, so a repair fails that validator.
            var exception = Assert.Throws<CommandValidationFailedException>(() => Parse(LaunchAction.Repair, true, "storagepath=C:\\x"));
            Assert.Equal("OnlyValidIfModifyOrInstallValidator", exception.ValidationName);
        }
    }
}
