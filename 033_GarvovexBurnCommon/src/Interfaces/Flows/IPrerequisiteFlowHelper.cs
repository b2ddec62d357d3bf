/*
 * Runs prerequisite checks and returns each outcome as a ValidationMessageEntity sequence, so one
 * check can yield zero, one or many messages.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface IPrerequisiteFlowHelper
    {
        /// <summary>
        /// Compares free space for installdir with a byte count, using the message type and text
        /// the caller supplies for a failure.
        /// </summary>
        IEnumerable<ValidationMessageEntity> ValidateDiskspace(string installdir,
                                                                long requiredDiskspaceInBytes,
                                                                MessageTypeEnum failurMessageType,
                                                                string failureMessage);

        IEnumerable<ValidationMessageEntity> ValidateRunningProcesses(IEnumerable<string> forbiddenProcesses);
        IEnumerable<ValidationMessageEntity> ValidateRunningInstaller();
    }
}
