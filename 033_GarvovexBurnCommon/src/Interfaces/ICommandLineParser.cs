/*
 * Matches raw argument strings to known command entities; CommandLineParser implements it.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface ICommandLineParser
    {
        List<CommandEntity> Parse(List<CommandEntity> allCommands, List<string> arguments);
    }
}
