using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Flow.Common
{
    /// <summary>
    /// Turns the prerequisite validator's checks into the messages the prerequisite view lists.
    /// </summary>
    public class PrerequisiteFlowHelper : IPrerequisiteFlowHelper
    {
        private readonly IPrerequisiteValidator _prerequisiteValidator;
        private readonly ProductConfig _productConfig;
        private readonly IResourceHandler _resourceHandler;
        private readonly IFileSystemManager _fileSystemManager;

        public PrerequisiteFlowHelper(IPrerequisiteValidator prerequisiteValidator, ProductConfig productConfig, IResourceHandler resourceHandler, IFileSystemManager fileSystemManager)
        {
            _prerequisiteValidator = prerequisiteValidator;
            _productConfig = productConfig;
            _resourceHandler = resourceHandler;
            _fileSystemManager = fileSystemManager;
        }

        /// <summary>
        /// A folder still written with an installer token ([LocalAppDataFolder]...) is judged on
        /// the drive of the local application data.
        /// </summary>
        public IEnumerable<ValidationMessageEntity> ValidateDiskspace(string installdir, long requiredDiskspaceInBytes, MessageTypeEnum failurMessageType, string failureMessage)
        {
            // Path.IsPathRooted decides: a rooted folder such as C:\Apps is checked as given,
            // while a relative or token path is replaced whole by the local application data
            // folder.
            var path = Path.IsPathRooted(installdir) ? installdir : _fileSystemManager.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // Lazy: the validator runs only when the caller enumerates the result, and again on
            // every enumeration. Only Error yields a message; any other result yields nothing.
            if (_prerequisiteValidator.SufficientDiskspace(path, requiredDiskspaceInBytes) == ValidationEnum.Error)
            {
                yield return new ValidationMessageEntity { MessageType = failurMessageType, Message = failureMessage };
            }
        }

        /// <summary>
        /// One warning for each listed process that runs; its resource names it.
        /// </summary>
        public IEnumerable<ValidationMessageEntity> ValidateRunningProcesses(IEnumerable<string> forbiddenProcesses)
        {
            // Each process name is both the name checked and the resource key of its display name,
            // which the format gets as {0}, with the product name as {1}. ToList runs every check
            // once, right away; an empty list gives no messages.
            return forbiddenProcesses.Where(process => _prerequisiteValidator.DetectProcess(process) == ValidationEnum.Error)
                .Select(process => new ValidationMessageEntity
                {
                    MessageType = MessageTypeEnum.Warning,
                    Message = string.Format(_resourceHandler.GetStringResource("PREREQUISITE_WARNING_PROCESSES"), _resourceHandler.GetStringResource(process), _productConfig.ProductName)
                }).ToList();
        }

        public IEnumerable<ValidationMessageEntity> ValidateRunningInstaller()
        {
            // Lazy like ValidateDiskspace; a detected installer yields one Error, not a warning.
            if (_prerequisiteValidator.DetectInstaller() == ValidationEnum.Error)
            {
                yield return new ValidationMessageEntity { MessageType = MessageTypeEnum.Error, Message = string.Format(_resourceHandler.GetStringResource("PREREQUISITE_FAILURE"), _productConfig.ProductName) };
            }
        }
    }
}
