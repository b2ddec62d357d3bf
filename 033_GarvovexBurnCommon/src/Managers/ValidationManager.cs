using System.Collections.Generic;
using System.Linq;
using System.Security;
using Garvovex.Burn.Common.Helpers;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Validators;

namespace Garvovex.Burn.Common.Managers
{
    /// <summary>
    /// The checks of user input that the pages and flows run. Each returns an empty string when the
    /// input passes, else the message to show.
    /// </summary>
    public class ValidationManager : IValidationManager
    {
        private const string POSTGRES_PORT = "4432";
        private const string POSTGRES_SUPERUSER = "postgres";
        private readonly IResourceHandler _resourceHandler;
        private readonly IBurnLogger _logger;

        public ValidationManager(IResourceHandler resourceHandler, IBurnLogger logger, ISystemDependencyManager systemDependencyManager = null)
        {
            _resourceHandler = resourceHandler;
            _logger = logger;
            PathValidator = new PathValidator(resourceHandler);
        }

        public IPathValidator PathValidator { get; set; }

        /// <summary>
        /// The account must log on to Windows with the password.
        /// </summary>
        public string ValidateUser(string userNameWithDomain, SecureString password)
        {
            UserHelper.GetUserNameAndDomain(userNameWithDomain, out var domain, out var user);
            var loggedOn = new Impersonate(_logger).ImpersonateUser(domain, user, SecureStringHelper.ConvertSecureStringToString(password), () => new object());
            return loggedOn == null ? _resourceHandler.GetStringResource("SERVICE_USER_VALIDATION_FAILED") : string.Empty;
        }

        /// <summary>
        /// The rules run in this order and the first failing one gives the message; the length is
        /// checked first, as later rules read the first characters.
        /// </summary>
        public string ValidatePath(string path)
        {
            var rules = new System.Func<string, string>[]
            {
                PathValidator.ValidateAgainstMinimumPathLength,
                PathValidator.ValidateAgainstMaximumPathLength,
                PathValidator.ValidateAgainstInvalidPaths,
                PathValidator.ValidateAgainstRelativePaths,
                PathValidator.ValidateAgainstUncPaths,
                PathValidator.ValidateAgainstForwardSlash,
                PathValidator.ValidateAgainstConsecutiveBackslashes,
                PathValidator.ValidateAgainstSpaceAfterDriveInPath,
                PathValidator.ValidateAgainstSpecialCharactersInPath,
                PathValidator.ValidateAgainstCharactersPostgreCannotHaveInPath,
                PathValidator.ValidateAgainstInvalidDriveType,
                PathValidator.ValidateAgainstWindowsAndSubFolders,
                PathValidator.ValidateAgainstProgramFiles
            };
            return rules.Select(rule => rule(path)).FirstOrDefault(message => !string.IsNullOrEmpty(message)) ?? string.Empty;
        }

        /// <summary>
        /// A port is a whole number from 1 to 65535.
        /// </summary>
        public string ValidatePort(string port)
        {
            return int.TryParse(port, out var number) && number >= 1 && number <= 65535 ? string.Empty : string.Format("The port {0} is not a number from 1 to 65535.", port);
        }

        /// <summary>
        /// The service user must reach the shared root folder and its folders.
        /// </summary>
        public string ValidateSharedFoldersPath(string userWithDomain, string userPassword, string sharedRootFolder, string staticContentRoot, string archivedLogsRoot, string appsRoot)
        {
            return new FolderValidator().ValidateSharedFolders(userWithDomain, userPassword, sharedRootFolder, staticContentRoot, archivedLogsRoot, appsRoot, _logger);
        }

        public string ValidatePassword(SecureString password, SecureString passwordVerification)
        {
            return new PasswordValidator(_resourceHandler).ValidateAreEqual(password, passwordVerification);
        }

        public string ValidateDatabaseSuperuserPassword(SecureString superPass, string postgresBinariesDir, string postgresDatabaseDir)
        {
            return new DatabaseSuperuserPasswordValidator(POSTGRES_PORT, POSTGRES_SUPERUSER, superPass, postgresBinariesDir, postgresDatabaseDir, _resourceHandler, _logger).Validate();
        }

        public string ValidateDatabasePasswordIllegalCharacters(IEnumerable<char> forbiddenCharacters, SecureString passwordToValidate)
        {
            return new ForbiddenCharactersValidator(_resourceHandler).Validate(forbiddenCharacters, passwordToValidate);
        }
    }
}
