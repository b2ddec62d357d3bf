/*
 * Extends the general prerequisite flow helper contract with checks that each return a sequence of
 * validation messages.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces.Flows;
using System.Collections.Generic;

namespace Garvovex.Burn.Common.Sense.Interfaces
{
    public interface ISensePrerequisiteFlowHelper : IPrerequisiteFlowHelper
    {
        IEnumerable<ValidationMessageEntity> ValidatePorts();
        IEnumerable<ValidationMessageEntity> ValidatePermissions(string serviceUser);
        IEnumerable<ValidationMessageEntity> ValidateDisabledServices();
        /// <summary>
        /// Takes two paths, one passed directly and one named for the command line.
        /// </summary>
        IEnumerable<ValidationMessageEntity> ValidateExistingDatabase(string path, string commandLinePath);
        IEnumerable<ValidationMessageEntity> ValidateFirstNode(bool firstNode, string installedVersion);
    }
}
