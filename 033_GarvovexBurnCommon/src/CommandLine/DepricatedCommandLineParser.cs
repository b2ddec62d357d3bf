/*
 * Turns a raw argument list into the commands it names by matching dash-prefixed tokens against
 * every alias in CommandText, ignoring case. The current command persists between iterations, so
 * every token after a value-taking switch is appended to its Value, space-separated, until the
 * next switch. Tokens before the first recognized switch, or after an unrecognized one, are
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Exceptions;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.CommandLine
{
    public class DepricatedCommandLineParser : ICommandLineParser
    {
        public List<CommandEntity> Parse(List<CommandEntity> allCommands, List<string> arguments)
        {
            if (allCommands == null)
            {
                throw new NullReferenceException();
            }

            var passedCommands = new List<CommandEntity>();

            if (arguments == null || arguments.Count == 0)
            {
                return passedCommands;
            }

            var commandAdded = false;
            CommandEntity command = null;

            for (var i = 0; i < arguments.Count; i++)
            {
                var argument = arguments[i];

                if (argument.StartsWith("-", StringComparison.Ordinal))
                {
                    command = GetCommandFromArgument(allCommands, argument);
                    commandAdded = true;
                }

                if (command == null) continue;

                if (command.HasArgumentValue)
                {
                    if (commandAdded)
                    {
                        // Steps past the switch to its first value token; later plain tokens
                        // arrive with commandAdded false and are appended without skipping.
                        i++;
                    }

                    // A value-taking switch as the last token throws: for ["-p"], i becomes 1 and
                    // Count is 1.
                    if (arguments.Count <= i)
                    {
                        throw new InvalidNumberOfArgumentsException("There is an invalid number of arguments in the input string.");
                    }

                    // The trailing space joins split paths: ["-p", "a", "b"] builds "a b ", which
                    // is trimmed to "a b" below. Value is changed in place on the entity taken
                    // from allCommands.
                    var commandText = arguments[i] + " ";

                    command.Value += commandText;

                }

                if (!commandAdded) continue;

                passedCommands.Add(command);
                commandAdded = false;
            }

            //// We added trailing whitespaces for supporting paths with spaces in them.
            //// Now we remove trailing whitespace from the input, 
            //// so we dont pass nothing or empty strings into arguments that shouldn't accept this.
            foreach (var cmd in passedCommands.Where(cmd => !string.IsNullOrEmpty(cmd.Value)))
            {
                cmd.Value = cmd.Value.TrimEnd();
            }

            return passedCommands;
        }


        private static CommandEntity GetCommandFromArgument(IEnumerable<CommandEntity> commands, string argument)
        {
            // Returns the first command with any matching alias, or null when none matches.
            return commands.FirstOrDefault(x => x.CommandText.Any(x2 => x2.ToLower(CultureInfo.InvariantCulture) == argument.ToLower(CultureInfo.InvariantCulture)));
        }
    }
}
