using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Sense.Interfaces
{
    using System.Collections.Generic;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using Garvovex.Burn.Common.Enums;

    public interface ISensePrerequisiteValidator
    {
        /// <summary>
        /// Turns the process names found by DetectRiskyProcesses into messages shown to the user.
        /// </summary>
        List<ValidationMessageEntity> CreateRiskyProcessMessages(List<string> riskyProcesses);
        List<string> DetectRiskyProcesses();
        /// <summary>
        /// The checks applied depend on how the bundle was resumed.
        /// </summary>
        List<ValidationMessageEntity> DoServiceStateValidation(ResumeType resumeType);

        /// <summary>
        /// Validate user for install/uninstall
        /// </summary>
        /// <param name="hasUi">True if there is an UI instance.</param>
        /// <param name="repositoryServiceUser">User that is currently running the repository service.</param>
        List<ValidationMessageEntity> ValidateUser(bool hasUi, string repositoryServiceUser);

        /// <summary>
        /// Verifies the postgreSQL password.
        /// </summary>
        /// <param name="existingPostgreSqlBinDir">The absolute path to the folder containing the psql.exe</param>
        /// <param name="hasUi">True if the validation is executed in an install with UI.</param>
        /// <param name="skipValidation">True if we do not want to validate username and password</param>
        List<ValidationMessageEntity> ValidatePostgreDbPassword(string existingPostgreSqlBinDir, bool hasUi, bool skipValidation);

        /// <summary>
        /// Validate repository config file existence.
        /// </summary>
        /// <param name="installDir">Install dir folder.</param>
        /// <param name="messageType">Type of the messages to produce.</param>
        List<ValidationMessageEntity> ValidateRepositoryExeConfigExists(string installDir, MessageTypeEnum messageType);

        /// <summary>
        /// Validates existing databases message error.
        /// </summary>
        IEnumerable<ValidationMessageEntity> ValidateExistingDatabase();
        List<ValidationMessageEntity> ValidateMsiExecute();
        /// <summary>
        /// Checks there is room for the dump that is taken before an upgrade changes the database.
        /// </summary>
        List<ValidationMessageEntity> ValidateDiskSpaceForDatabaseDump();
        List<ValidationMessageEntity> ValidateServiceUserIsLocalSystem();
        List<ValidationMessageEntity> ValidatePorts();
        List<ValidationMessageEntity> ValidateDiskSpace();
        
        /// <summary>
        /// Validates if the server OS version is too old.
        /// </summary>
        List<ValidationMessageEntity> ValidateOldServerOs();
        List<ValidationMessageEntity> ValidateDatabasesExist();

        List<ValidationMessageEntity> ValidatePowershellIsInstalled();

        List<ValidationMessageEntity> ValidateLocalSystemUser();
    }
}
