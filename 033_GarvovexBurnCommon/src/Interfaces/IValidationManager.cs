/*
 * Entry point for input checks on users, paths, ports, shared folders, passwords and database
 * settings. Each check returns a string, and the individual path rules are reachable through
 * PathValidator.
 */
using System.Collections.Generic;
using System.Security;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IValidationManager
    {
        string ValidateUser(string userNameWithDomain, SecureString password);
        string ValidatePath(string path);
        /// <summary>
        /// The port arrives as a string, so parsing it is part of the check.
        /// </summary>
        string ValidatePort(string port);
        string ValidateSharedFoldersPath(string userWithDomain, string userPassword, string sharedRootFolder, string staticContentRoot, string archivedLogsRoot, string appsRoot);
        string ValidatePassword(SecureString password, SecureString passwordVerification);
        string ValidateDatabaseSuperuserPassword(SecureString superPass, string postgresBinariesDir, string postgresDatabaseDir);
        /// <summary>
        /// Callers supply the forbidden character set, in the same shape as
        /// IForbiddenCharactersValidator.Validate.
        /// </summary>
        string ValidateDatabasePasswordIllegalCharacters(IEnumerable<char> forbiddenCharacters, SecureString passwordToValidate);
        IPathValidator PathValidator { get; set; }
    }
}
