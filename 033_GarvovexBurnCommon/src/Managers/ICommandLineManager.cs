/*
 * Parses the command line into a list of command entities.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Managers
{
    public interface ICommandLineManager
    {
        List<CommandEntity> ParseCommandLine();
    }
}
