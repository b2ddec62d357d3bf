/*
 * Turns name=value strings from the command line into the matching command entities. Arguments are
 * first split into a dictionary keyed by the text before '='. Each key is then looked up against
 * every alias of the known commands, ignoring case. The found entity receives the value and is
 * returned.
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
    public class CommandLineParser: ICommandLineParser
    {
        public List<CommandEntity> Parse(List<CommandEntity> allCommands, List<string> arguments)
        {
            // Null or empty arguments give an empty list without touching the known commands.
            if (arguments == null || arguments.Count == 0)
            {
                return new List<CommandEntity>();
            }

            var argumentDictionary = SeparateArgumentFromValue(arguments);

            return PopulateCommandList(allCommands, argumentDictionary);
        }

        private static List<CommandEntity> PopulateCommandList(List<CommandEntity> allCommands, Dictionary<string, string> argumentDictionary)
        {
            var result = new List<CommandEntity>();
            foreach (var entry in argumentDictionary)
            {
                var command = GetCommandFromArgument(allCommands, entry.Key.ToLower());
                if (command == null)
                {
                    // A key that matches no alias stops the whole parse, and none of the earlier
                    // matches are returned.
                    throw new CommandLineException(string.Format("The argument {0} does not exist, please review your command line or check the command line help, /?", entry.Key));
                }
                command.Value = entry.Value;
                result.Add(command);
            }

            return result;
        }

        private static CommandEntity GetCommandFromArgument(IEnumerable<CommandEntity> commands, string argument)
        {
            // The key must include whatever leading switch character the aliases carry; for
            // example -Name=x matches an alias -name.
            return commands.FirstOrDefault(x => x.CommandText.Any(x2 => x2.ToLower(CultureInfo.InvariantCulture) == argument.ToLower(CultureInfo.InvariantCulture)));
        }

        private static Dictionary<string, string> SeparateArgumentFromValue(List<string> arguments)
        {
            var dictionary = new Dictionary<string, string>();
            foreach (var arg in arguments)
            {
                // Exactly one '=' is required: "a" and "a=b=c" both throw, so a value cannot
                // itself contain '='.
                var pair = arg.Split('=');
                if (pair.Length != 2)
                {
                    throw new ArgumentOutOfRangeException(string.Format("Command line argument {0} does not follow the syntax x=y", arg));
                }
                var key = pair[0];
                // Keys are compared case-sensitively here, while the command lookup ignores case.
                if (dictionary.ContainsKey(key))
                {
                    throw new ArgumentException(string.Format("The argument {0} was added twice. Please review your command line argument list", key));
                }
                dictionary.Add(key, pair[1]);
            }

            return dictionary;
        }
    }
}
