using System;
using System.Collections.Generic;
using System.IO;
using Bootstrapper.Application.Common;
using Garvovex.Burn.App.Common;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Exceptions;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Flow.Common;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace Garvovex.Burn.App.Sense.Desktop.Tests
{
    /// <summary>
    /// The bundle XML the bootstrapper reads at start: upgrade rules, install conditions and
    /// feature sets, and the blockers and conditions built from them.
    /// </summary>
    public class BundleTests : IDisposable
    {
        /// <summary>
        /// DisableAllUpgrades is present but enabled="false". The later assertions depend on this.
        /// </summary>
        private const string Bundle = @"<Bundle>
  <UpgradeConditions>
    <UpgradeCondition type=""MinimumVersion"" version=""2.0.0"" />
    <UpgradeCondition type=""SpecificVersion"" version=""2.5.0"" />
    <UpgradeCondition type=""DisableAllUpgrades"" version=""1.0"" enabled=""false"" />
  </UpgradeConditions>
  <InstallConditions>
    <BlockIfPropertyHasSpecifiedValue property=""EDITION"" type=""string"" expectedValue=""Server"" displayMessage=""BLOCKED_EDITION"" />
    <BlockIfPropertyHasSpecifiedValue property=""VersionNT"" type=""numeric"" expectedValue=""601"" displayMessage=""BLOCKED_OS"" />
  </InstallConditions>
  <FeatureSets>
    <FeatureSet msiPackageName=""Core"" initialInstallCondition=""true"" />
    <FeatureSet msiPackageName=""Dashboard"" initialInstallCondition=""GetFeatureSetRequest('Core') == RequestState_Present()"" serviceName=""SelneTroEngineService"" />
  </FeatureSets>
</Bundle>";

        /// <summary>
        /// GetTempFileName creates an empty file. Manager overwrites it and Dispose removes it.
        /// </summary>
        private readonly string _file = Path.GetTempFileName();
        private readonly Variables _variables = new Variables();
        private readonly FeatureHandler _featureHandler;

        public BundleTests()
        {
            // The handler and the evaluator share _variables. Values set later are seen when
            // conditions are evaluated.
            _featureHandler = new FeatureHandler(new BurnLogger(), _variables, new KeyResources());
        }

        public void Dispose() => File.Delete(_file);

        private BundleManager Manager(string bundle)
        {
            File.WriteAllText(_file, bundle);
            return new BundleManager(_featureHandler, _variables, new BurnLogger(), new KeyResources(), _file);
        }

        [Fact]
        public void BundleGivesUpgradeRulesInstallConditionsAndFeatureSets()
        {
            var manager = Manager(Bundle);
            var upgradeConditions = new List<UpgradeCondition>();
            var installConditions = new Dictionary<string, IInstallCondition>();
            manager.CollectUpgradeConditionsFromBundle(upgradeConditions);
            manager.CollectInstallConditionsFromBundle(installConditions);
            manager.CollectFeatureSetsFromBundle(_featureHandler.FeatureSets, Path.GetTempPath(), new KeyResources());

            // An UpgradeCondition without an enabled attribute counts as enabled.
            Assert.Equal(new[] { true, true, false }, upgradeConditions.ConvertAll(x => x.Enabled));
            // Set after the conditions are collected, since conditions read variables only when
            // evaluated.
            _variables.Values["EDITION"] = "Desktop";
            _variables.Values["VersionNT"] = "601";
            // Evaluate is true when the property has the blocking value. Desktop is not Server,
            // but 601 matches 601.
            Assert.False(installConditions["EDITION"].Evaluate());
            Assert.True(installConditions["VersionNT"].Evaluate());
            Assert.Equal("BLOCKED_OS", installConditions["VersionNT"].DisplayMessage);
            // The second feature set's condition reads the first one's request state.
            Assert.Equal(RequestState.Present, _featureHandler.FeatureSets["Dashboard"].RequestState);
            Assert.Equal("SelneTroEngineService", _featureHandler.FeatureSets["Dashboard"].ServiceName);
        }

        /// <summary>
        /// Refused cases, in order: a non-numeric expected value for a numeric type, the unknown
        /// type "date", and the same property declared twice.
        /// </summary>
        [Theory]
        [InlineData(@"<InstallConditions><BlockIfPropertyHasSpecifiedValue property=""A"" type=""numeric"" expectedValue=""x"" displayMessage=""M"" /></InstallConditions>")]
        [InlineData(@"<InstallConditions><BlockIfPropertyHasSpecifiedValue property=""A"" type=""date"" expectedValue=""1"" displayMessage=""M"" /></InstallConditions>")]
        [InlineData(@"<InstallConditions><BlockIfPropertyHasSpecifiedValue property=""A"" type=""string"" expectedValue=""1"" displayMessage=""M"" /><BlockIfPropertyHasSpecifiedValue property=""A"" type=""string"" expectedValue=""2"" displayMessage=""M"" /></InstallConditions>")]
        public void MalformedInstallConditionsAreRefused(string installConditions)
        {
            Assert.Throws<MalformedBundleXmlException>(() => Manager("<Bundle>" + installConditions + "</Bundle>").CollectInstallConditionsFromBundle(new Dictionary<string, IInstallCondition>()));
        }

        [Fact]
        public void UpgradeConditionWithoutVersionIsRefused()
        {
            Assert.Throws<MalformedBundleXmlException>(() => Manager(@"<Bundle><UpgradeConditions><UpgradeCondition type=""MinimumVersion"" /></UpgradeConditions></Bundle>").CollectUpgradeConditionsFromBundle(new List<UpgradeCondition>()));
        }

        [Fact]
        public void ConditionMustGiveABoolean()
        {
            // "1 + 1" yields a number, not a boolean.
            Assert.Throws<InvalidCastException>(() => new ConditionEvaluator(_featureHandler, _variables).EvaluateCondition("1 + 1"));
        }

        [Fact]
        public void VersionBlockerStopsUpgradesBelowTheMinimumAndFromAnExcludedVersion()
        {
            var upgradeConditions = new List<UpgradeCondition>();
            Manager(Bundle).CollectUpgradeConditionsFromBundle(upgradeConditions);
            var blocker = new VersionBlocker(upgradeConditions, new KeyResources(), new BurnLogger(), Display.Full, "Sense Desktop");

            // 1.9.0 is below the 2.0.0 minimum.
            Assert.Equal(ExitCodes.ErrorSystemRequirementsNotMet, blocker.BlockOnFailingMinimumVersionRequirement(new Version(1, 9, 0)).ExitCode);
            Assert.Null(blocker.BlockOnFailingMinimumVersionRequirement(new Version(2, 1, 0)));
            // Exactly 2.5.0 is blocked by the SpecificVersion rule. 2.1.0 passes the minimum check
            // above.
            Assert.StartsWith("ERROR_UPGRADE_FROM_VERSION_DISABLED", blocker.BlockOnFailingSpecificVersionRequirements(new Version(2, 5, 0)).ErrorMessage);
            // The rule that disables all upgrades is switched off in the bundle.
            Assert.Null(blocker.BlockIfAllUpgradesDisabled(new Version(2, 1, 0)));
            // An embedded run is never blocked.
            Assert.Null(new VersionBlocker(upgradeConditions, new KeyResources(), new BurnLogger(), Display.Embedded, "Sense Desktop").BlockOnFailingMinimumVersionRequirement(new Version(1, 0)));
        }
    }
}
