/*
 * Produces the parsed command entities for the current command line.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface ICommandLineManager
    {
        List<CommandEntity> ParseCommandLine();
    }
}
