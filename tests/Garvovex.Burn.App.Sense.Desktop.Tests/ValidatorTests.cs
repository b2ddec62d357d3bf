using System;
using System.IO;
using Garvovex.Burn.Common;
using Garvovex.Burn.Common.Helpers;
using Garvovex.Burn.Common.Managers;
using Garvovex.Burn.Common.Validators;
using Garvovex.Burn.Flow.Common;
using Xunit;

namespace Garvovex.Burn.App.Sense.Desktop.Tests
{
    /// <summary>
    /// The checks of folders, paths and passwords the installer's pages and init flow run. The
    /// resources give their own names, so each message tells which rule refused.
    /// </summary>
    public class ValidatorTests
    {
        /// <summary>
        /// ValidatePath joins a base text with the rule's own text, so with key resources the two
        /// keys appear concatenated. Rules called directly may return their key alone.
        /// </summary>
        private const string Base = "PATH_VALIDATION_ERROR_BASE";
        /// <summary>
        /// No logger is needed for the checks run here.
        /// </summary>
        private readonly ValidationManager _validationManager = new ValidationManager(new KeyResources(), null);

        [Theory]
        [InlineData("C:", Base + "PATH_VALIDATION_ERROR_TOO_SHORT_PATH")]
        [InlineData(@"C:\Apps|Sense", Base + "PATH_VALIDATION_ERROR_ILLEGAL_CHARACTERS")]
        [InlineData(@"C:\Apps\a:b", Base + "PATH_VALIDATION_ERROR_ILLEGAL_CHARACTERS")]
        [InlineData(@"Apps\Sense", Base + "PATH_VALIDATION_ERROR_RELATIVE_PATH")]
        public void PathsAreCheckedRuleByRuleInOrder(string path, string message)
        {
            Assert.Equal(message, _validationManager.ValidatePath(path));
        }

        [Fact]
        public void PathRulesRefuseWhatSetupCannotInstallTo()
        {
            var pathValidator = new PathValidator(new KeyResources());

            Assert.Equal("PATH_VALIDATION_ERROR_UNC_PATH", pathValidator.ValidateAgainstUncPaths(@"\\server\share"));
            Assert.Equal(Base + "PATH_VALIDATION_ERROR_CONSECUTIVE_BACKSLASHES", pathValidator.ValidateAgainstConsecutiveBackslashes(@"C:\Apps\\Sense"));
            Assert.Equal(Base + "PATH_VALIDATION_ERROR_SPACE_AFTER_DRIVE", pathValidator.ValidateAgainstSpaceAfterDriveInPath(@"C: \Apps"));
            // The path is 3 + 98 = 101 characters long.
            Assert.Equal(Base + "PATH_VALIDATION_ERROR_TOO_LONG_PATH", pathValidator.ValidateAgainstMaximumPathLength(@"C:\" + new string('a', 98)));
            // 'Ä' is refused. Letters, digits, '_' and '.' pass, as the next line shows.
            Assert.Equal("PATH_VALIDATION_ERROR_SPECIAL_CHARACTER_FORBIDDEN", pathValidator.ValidateAgainstSpecialCharactersInPath(@"C:\Äpps"));
            Assert.Empty(pathValidator.ValidateAgainstSpecialCharactersInPath(@"C:\Apps\Sense_1.0"));
        }

        [Fact]
        public void PasswordsMustMatch()
        {
            Assert.Empty(_validationManager.ValidatePassword(SecureStringHelper.CreateSecureString("pw1"), SecureStringHelper.CreateSecureString("pw1")));
            Assert.Equal("PASSWORDS_DO_NOT_MATCH", _validationManager.ValidatePassword(SecureStringHelper.CreateSecureString("pw1"), SecureStringHelper.CreateSecureString("pw2")));
        }

        [Fact]
        public void FolderAccessIsJudgedOnTheNearestExistingFolder()
        {
            var evaluator = new SecurityPermissionsEvaluator(new FileSystemManager(), new KeyResources());

            // Neither folder exists yet and the result is empty, so a folder that is only missing
            // is not refused.
            Assert.Empty(evaluator.UserHasReadAndWriteAccessToFolder(Path.Combine(Path.GetTempPath(), "garvovex-not-yet", "Sense")));
            // Nobody can create a file in /proc.
            Assert.Equal("FILE_PERMISSIONS_ACCESS_DENIED", evaluator.UserHasReadAndWriteAccessToFolder("/proc/garvovex-not-yet"));
        }

        [Fact]
        public void IpRangesAreCidrRangesOfEitherFamily()
        {
            var ipAddressValidator = new IpAddressValidator(new KeyResources());

            // Both families are accepted, as a comma-separated list with a space after the comma.
            Assert.Empty(ipAddressValidator.ValidateAgainstInvalidIpRange("0.0.0.0/0, ::0/0"));
            // "10/8" is refused because the address part is not a full address.
            Assert.Equal("IP_VALIDATION_ERROR_INVALID_IP_RANGE_FORMAT", ipAddressValidator.ValidateAgainstInvalidIpRange("10/8"));
        }

        [Fact]
        public void PgHbaLineWithASeparateNetmaskDoesNotHideAMatchingLine()
        {
            // A fresh GUID ("N" gives 32 hex digits, no hyphens) keeps runs from sharing a folder.
            var postgresPath = Path.Combine(Path.GetTempPath(), "garvovex-pg-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(postgresPath);
            File.WriteAllLines(postgresPath + @"\pg_hba.conf", new[] { "host all all 192.168.0.0 255.255.0.0 md5", "host all all 10.0.0.0/8 md5" });
            try
            {
                var helper = new DatabaseConfigHelper(new FileSystemManager(), new IpAddressValidator(new KeyResources()), new BurnLogger());

                Assert.True(helper.DatabaseAcceptsConnectionsFrom(postgresPath, "10.1.2.3"));
                Assert.False(helper.DatabaseAcceptsConnectionsFrom(postgresPath, "172.16.0.1"));
            }
            finally
            {
                // Runs even when an assertion fails, so no folder is left behind.
                Directory.Delete(postgresPath, true);
            }
        }

        [Fact]
        public void SuperuserPasswordCheckLeavesTheUsersPgpassFileAsItWas()
        {
            var appData = Path.Combine(Path.GetTempPath(), "garvovex-appdata-" + Guid.NewGuid().ToString("N"));
            var pgpass = appData + @"\postgresql\pgpass.conf";
            Directory.CreateDirectory(appData + @"\postgresql");
            // An entry the user already had, which the check must leave untouched.
            File.WriteAllText(pgpass, "db.example.com:5432:*:me:mine\n");
            var appDataBefore = Environment.GetEnvironmentVariable("APPDATA");
            // APPDATA is redirected so the check touches a pgpass file in the temp folder rather
            // than the user's.
            Environment.SetEnvironmentVariable("APPDATA", appData);
            try
            {
                // The binaries folder holds no psql.exe, so psql cannot start and the check fails.
                Assert.Equal("DATABASE_VIEW_VALIDATION_FAILURE", new ValidationManager(new KeyResources(), new BurnLogger())
                    .ValidateDatabaseSuperuserPassword(SecureStringHelper.CreateSecureString("pw"), appData + @"\bin\", appData));
                // Compared whole, trailing newline included.
                Assert.Equal("db.example.com:5432:*:me:mine\n", File.ReadAllText(pgpass));
            }
            finally
            {
                // Environment variables are process-wide, so the old value is put back even when
                // an assertion fails.
                Environment.SetEnvironmentVariable("APPDATA", appDataBefore);
                Directory.Delete(appData, true);
            }
        }
    }
}
