/*
 * Holds the settings for one superuser password check and turns the outcome into a message: empty
 * when the password is accepted, localized failure text otherwise. A non-empty password is tried
 * by running psql through DatabasePasswordValidator; an empty one passes only when pg_hba.conf
 * mentions no md5.
 */
using System;
using System.Security;
using Garvovex.Burn.Common.Extensions;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Validators
{
    public class DatabaseSuperuserPasswordValidator : IDatabaseSuperuserPasswordValidator
    {
        private readonly string _port;
        private readonly string _superUser;
        private readonly SecureString _superPass;
        private readonly string _postgresBinariesDir;
        private readonly string _postgresDatabaseDir;
        private readonly IResourceHandler _resourceHandler;
        private readonly IBurnLogger _logger;

        public DatabaseSuperuserPasswordValidator(string port, string superUser, SecureString superPass, string postgresBinariesDir, string postgresDatabaseDir, IResourceHandler resourceHandler, IBurnLogger logger)
        {
            _port = port;
            _superUser = superUser;
            _superPass = superPass;
            _postgresBinariesDir = postgresBinariesDir;
            _postgresDatabaseDir = postgresDatabaseDir;
            _resourceHandler = resourceHandler;
            _logger = logger;
        }

        public string Validate()
        {
            var databasePasswordValidator = new DatabasePasswordValidator();
            var isValidated = false;

            // A null password skips every check and leaves isValidated false, which produces the
            // failure text. A binaries directory that is exactly empty skips validation and counts
            // as success; a null directory does not take that branch.
            if (_superPass != null)
            {
                if (_postgresBinariesDir == String.Empty)
                {
                    _logger.AppendToLog($"DatabaseSuperuserValidator: {"postgresBinariesDir"}  not found. Validation is skipped.");
                    return String.Empty;
                }

                try
                {
                    // The SecureString is turned into plain text only for the psql call. A length
                    // of zero goes to the pg_hba.conf check on the database directory instead.
                    isValidated = _superPass.Length > 0
                        ? databasePasswordValidator.ValidateSuperUserPassword(_port, _superUser, SecureStringHelper.ConvertSecureStringToString(_superPass), _postgresBinariesDir)
                        : databasePasswordValidator.EmptySuperUserPasswordIsAccepted(_postgresDatabaseDir);
                }
                catch (Exception err)
                {
                    // Any exception is logged by its message alone and leaves isValidated false.
                    // For example, a missing pg_hba.conf or psql.exe ends in the failure text.
                    var errorToLog = $"Exception during validation of database password: {err.Message}";
                    _logger.AppendToLog($"{errorToLog}");
                }
            }

            if(!isValidated)
            {
                return _resourceHandler.GetStringResource("DATABASE_VIEW_VALIDATION_FAILURE");
            }
            return String.Empty;
        }
    }
}
