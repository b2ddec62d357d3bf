/*
 * Turns the bundle's raw command-line arguments into parsed command entities and checks them.
 * ParseCommandLine builds the available commands from the bundle configuration type. It then
 * checks that a silent install carries an accepted EULA argument and rejects argument lists in
 * which no name=value argument matches a known alias. Finally it parses the arguments and runs
 * every command's validators. Validators receive the UI mode, the pending launch action, the
 * installed version, whether their command was given, and this manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.CommandLine;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Localization;

namespace Garvovex.Burn.Common.Managers
{
    public class CommandLineManager : ICommandLineManager
    {
        private readonly ProductConfig _productConfig;
        private readonly bool _hasUi;
        private readonly List<string> _commandLineArgs;
        private readonly ICommandValidatorFactory _commandValidatorFactory;
        private readonly ICommandLineParser _commandLineParser;
        /// <summary>
        /// Passed with the shared localized string resources to CommandHelper.GetCommands to build
        /// the list of available commands.
        /// </summary>
        private readonly Type _bundleConfigurationType;
        private readonly IResourceHandler _resourceHandler;

        public CommandLineManager(ProductConfig productConfig, bool hasUi, List<string> commandLineArgs, ICommandValidatorFactory commandValidatorFactory, ICommandLineParser commandLineParser, Type bundleConfigurationType, IResourceHandler resourceHandler)
        {
            _productConfig = productConfig;
            _hasUi = hasUi;
            _commandLineArgs = commandLineArgs;
            _commandValidatorFactory = commandValidatorFactory;
            _commandLineParser = commandLineParser;
            _bundleConfigurationType = bundleConfigurationType;
            _resourceHandler = resourceHandler;
        }

        public List<CommandEntity> ParseCommandLine()
        {
            var availableCommands = GetCommands();

            var availableCommandAliases = GenerateAllCommandAliasList(availableCommands);

            // Runs before the null and empty checks, so in a silent install an empty argument list
            // does not skip the EULA check.
            ValidateAcceptEulaArgument(availableCommands);

            // With no arguments no commands are returned, and the validators are not run.
            if (_commandLineArgs == null)
                return new List<CommandEntity>();

            if (_commandLineArgs.Count == 0)
            {
                return new List<CommandEntity>();
            }

            // At least one argument must have the name=value form, with the name, lower-cased,
            // equal to a known alias; e.g. with an alias accepteula, "AcceptEula=yes" passes while
            // "/quiet" alone is rejected. Only the first argument is named in the error.
            if (!ContainsWixSyntaxStyleCommands(availableCommandAliases, _commandLineArgs))
            {
                throw new ArgumentException("Bad command line arguments for args: " + _commandLineArgs.FirstOrDefault() + ".");
            }

            // The injected parser is used here, while the EULA check creates its own
            // CommandLineParser.
            var parsedCommands = _commandLineParser.Parse(availableCommands, _commandLineArgs);

            ValidateCommands(parsedCommands, availableCommands);

            return parsedCommands;
        }

        /// <summary>
        /// Only arguments containing '=' count. The text before the first '=' is lower-cased and
        /// must equal an alias exactly, so an alias spelled with capitals never matches.
        /// </summary>
        private static bool ContainsWixSyntaxStyleCommands(IEnumerable<string> availableCommandAliases, IEnumerable<string> allCommandLineArgs)
        {
            var commandLineArgsWithEqualSign = allCommandLineArgs.Where(x => x.Contains("=")).ToList();

            var commandLineArgsWithSyntaxInformation = commandLineArgsWithEqualSign
            .Select(s => s.Split('=')[0].ToLower()).ToList();
            if (allCommandLineArgs == null)
            {
                return false;
            }

            return availableCommandAliases.Intersect(commandLineArgsWithSyntaxInformation).Any();
        }

        /// <summary>
        /// Flattens the CommandText aliases of every command into one list; aliases repeated across
        /// commands stay repeated.
        /// </summary>
        private static List<string> GenerateAllCommandAliasList(IEnumerable<CommandEntity> availableCommands)
        {
            var allCommandAliases = new List<string>();

            var commandAliasesNestedList = availableCommands.Select(
                command => command.CommandText.ToList());

            foreach (var list in commandAliasesNestedList)
            {
                allCommandAliases.AddRange(list);
            }

            return allCommandAliases;
        }

        private Dictionary<string, bool> GetCommandLineWithSyntaxInformation(IEnumerable<string> allCommandLineArgs)
        {
            return allCommandLineArgs.Distinct().ToDictionary(command => command, command => command.Contains("="));
        }

        private List<CommandEntity> GetCommands()
        {
            return CommandHelper.GetCommands(_bundleConfigurationType, CommonStrings.ResourceManager, _commandValidatorFactory);
        }

        /// <summary>
        /// For each available command with validators, looks for a parsed command with the same
        /// alias array and passes that flag to every validator. !_hasUi is true in a silent run.
        /// Nothing is returned, so a failure shows only through what a validator itself does.
        /// </summary>
        private void ValidateCommands(List<CommandEntity> parsedCommands, IEnumerable<ICommandEntity> allCommands)
        {
            foreach (var command in allCommands)
            {
                // Commands without validators are skipped, and so is every command when
                // parsedCommands is null.
                if (command.CommandValidators != null && parsedCommands != null)
                {
                    var hasBeenParsed = parsedCommands.FirstOrDefault(x => CommandNameAreEqual(x, command)) != null;
                    foreach (var commandValidator in command.CommandValidators)
                    {
                        commandValidator.Validate(command, !_hasUi, _productConfig.PendingLaunchAction, _productConfig.InstalledVersion, hasBeenParsed, this);
                    }
                }
            }
        }

        /// <summary>
        /// Two commands match only when their CommandText arrays have the same length and hold the
        /// same strings in the same order, compared case-sensitively; e.g. {a, b} and {b, a} do not
        /// match.
        /// </summary>
        private static bool CommandNameAreEqual(ICommandEntity parsedCommand, ICommandEntity command)
        {
            if (parsedCommand.CommandText.Length != command.CommandText.Length)
            {
                return false;
            }

            for (var i = 0; i < parsedCommand.CommandText.Length; i++)
            {
                var parsedCommandText = parsedCommand.CommandText[i];
                var commandText = command.CommandText[i];

                if (parsedCommandText != commandText)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Applies only when the pending action is Install and there is no UI. The arguments are
        /// parsed with a fresh CommandLineParser. The method returns as soon as a parsed command
        /// whose aliases include accepteula has the value 1, true or yes in any letter case;
        /// otherwise it throws with the localized message, and a null parse result throws as well.
        /// </summary>
        private void ValidateAcceptEulaArgument(List<CommandEntity> allAvailableCommands)
        {
            if (_productConfig.PendingLaunchAction == LaunchAction.Install && !_hasUi)
            {
                var failMessage = _resourceHandler.GetStringResource("COMMAND_LINE_ARGUMENT_ACCEPT_EULA_MISSING");
                var commandLineParser = new CommandLineParser();
                var validCommands = commandLineParser.Parse(allAvailableCommands, _commandLineArgs);

                if (validCommands == null)
                {
                    throw new ArgumentException(failMessage);
                }

                foreach (var validCommand in validCommands)
                {
                    // An exact, case-sensitive match against one of the command's aliases, not a
                    // substring test.
                    if (validCommand.CommandText.Contains("accepteula"))
                    {
                        // E.g. accepteula=YES is accepted, while accepteula=0 or accepteula=no
                        // leads to the exception after the loop.
                        var parsedCommandArgument = validCommand.Value;
                        //Allow the arguments followed by an equal '=' sign. 
                        if (parsedCommandArgument.Equals("1", StringComparison.InvariantCultureIgnoreCase) ||
                            parsedCommandArgument.Equals("true", StringComparison.InvariantCultureIgnoreCase) ||
                            parsedCommandArgument.Equals("yes", StringComparison.InvariantCultureIgnoreCase))
                        {
                            return;
                        }
                    }
                }

                throw new ArgumentException(failMessage);
            }
        }
    }
}
