/*
 * The shape of one command-line switch: its aliases and help, how its value is taken, its
 * validators, and the Value the parser writes after matching it.
 */
using System.Collections.Generic;

namespace Garvovex.Burn.Common.CommandLine
{
    public interface ICommandEntity
    {
        string[] CommandText { get; }
        string Value { get; set; }
        string CommandHelp { get; }
        bool HasArgumentValue { get; }
        bool Hide { get; }
        bool Required { get; }
        string SyntaxDescription { get; }
        bool RequireConsole { get; }
        bool IsList { get; set; }
        IList<ICommandValidator> CommandValidators { get; }

        bool IsBoolean { get; set; }
    }
}
