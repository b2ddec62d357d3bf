/*
 * Checks that a service account can use a set of shared folders by logging on as that account and
 * testing read and write access while impersonating it. ValidateSharedFolders checks the shared
 * root first, then the apps, archived logs and static content folders. It stops at the first
 * failure and returns that message, and an empty string means every folder passed.
 * ImpersonatedValidator holds the account's credentials and runs each check inside an Impersonate
 * call.
 */
using System;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Helpers;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Managers;

namespace Garvovex.Burn.Common.Validators
{

    public class FolderValidator : IFolderValidator
    {
        public string ValidateSharedFolders(string userWithDomain, string userPassword, string sharedRootFolder, string staticContentRoot, string archivedLogsRoot, string appsRoot, ILogger logger)
        {
            // One validator is built per call and reused for all four folders. Each check still
            // performs its own logon, using the same credentials each time.
            var impersonatedValidator = new ImpersonatedValidator(userWithDomain, userPassword, logger);
            var validationOutput = ValidateSharedPersistenceRootFolder(sharedRootFolder, userWithDomain, impersonatedValidator);
            if (!string.IsNullOrEmpty(validationOutput))
            {
                return validationOutput;
            }
            validationOutput = ValidateSharedPersistenceStorageFolder(appsRoot, userWithDomain, impersonatedValidator);
            if (!string.IsNullOrEmpty(validationOutput))
            {
                return validationOutput;
            }
            validationOutput = ValidateSharedPersistenceStorageFolder(archivedLogsRoot, userWithDomain, impersonatedValidator);
            if (!string.IsNullOrEmpty(validationOutput))
            {
                return validationOutput;
            }
            validationOutput = ValidateSharedPersistenceStorageFolder(staticContentRoot, userWithDomain, impersonatedValidator);
            return validationOutput;
        }

        /// <summary>
        /// Used for the storage folders. Unlike the root check, it runs no separate existence test
        /// before the access check.
        /// </summary>
        private string ValidateSharedPersistenceStorageFolder(string folder, string userWithDomain, ImpersonatedValidator validator)
        {
            if (!validator.ValidateSharedFolder(folder))
            {
                return "The service user: " + userWithDomain + " cannot create or write to the " + folder + " folder";
            }
            return string.Empty;
        }

        private string ValidateSharedPersistenceRootFolder(string folder, string userWithDomain, ImpersonatedValidator validator)
        {
            if (!validator.ValidateSharedRootFolder(folder))
            {
                return "The service user: " + userWithDomain + " does not have permission to write to the: " + folder + " folder. Make sure that the folder exists and has the correct permissions.";
            }
            return string.Empty;
        }

        /// <summary>
        /// Keeps the account's user, domain and password so each check can log on again. Every
        /// public check returns false when either the logon or the access test fails.
        /// </summary>
        internal class ImpersonatedValidator
        {
            private string _user;
            private string _domain;
            private string _userPassword;
            private ILogger _logger;
            private IFileSystemManager _fileSystemManager;
            private SecurityPermissionsEvaluator _securityPermissionsEvaluator;

            public ImpersonatedValidator(string userWithDomain, string userPassword, ILogger logger)
            {
                // Splits the domain-qualified account name into the domain and user fields through
                // the out parameters.
                UserHelper.GetUserNameAndDomain(userWithDomain, out _domain, out _user);
                _userPassword = userPassword;
                _logger = logger;
                _fileSystemManager = new FileSystemManager();
                // The callback turns any non-empty message into "fail" and an empty one into an
                // empty string, so the checks below treat an empty result as access granted.
                _securityPermissionsEvaluator = new SecurityPermissionsEvaluator(_fileSystemManager, (s) => !String.IsNullOrEmpty(s) ? "fail" : string.Empty);
            }

            public bool ValidateSharedRootFolder(string folder)
            {
                return ValidateFolder(folder,
                    ValidateExistingFolder);
            }

            public bool ValidateSharedFolder(string folder)
            {
                return ValidateFolder(folder,
                    ValidateFolder);
            }

            /// <summary>
            /// Runs the callback as the service account. A null result, which Impersonate returns
            /// when the logon is refused, counts as a failure.
            /// </summary>
            private bool ValidateFolder(string folder, Func<string, ValidationResult> evaluationCallback)
            {
                Impersonate impersonator = new Impersonate(_logger);
                var validationResult = impersonator.ImpersonateUser(_domain, _user, _userPassword,
                            () => evaluationCallback.Invoke(folder));
                return validationResult != null && validationResult.Result;
            }

            /// <summary>
            /// The root folder must already exist and be readable and writable by the account. If
            /// the folder is missing, the &amp;&amp; short-circuits and the access check never
            /// runs.
            /// </summary>
            private ValidationResult ValidateExistingFolder(string folder)
            {
                return new ValidationResult
                {
                    Result = _fileSystemManager.FolderExists(folder) &&
                        _securityPermissionsEvaluator.UserHasReadAndWriteAccessToFolder(folder).Equals(string.Empty)
                };
            }

            private ValidationResult ValidateFolder(string folder)
            {
                return new ValidationResult
                {
                    Result = _securityPermissionsEvaluator.UserHasReadAndWriteAccessToFolder(folder).Equals(string.Empty)
                };
            }

            /// <summary>
            /// A class rather than a bare bool, because Impersonate.ImpersonateUser requires a
            /// reference type. This also lets a refused logon come back as null.
            /// </summary>
            internal class ValidationResult
            {
                public bool Result { get; set; }
            }            
        }        
    }
}
