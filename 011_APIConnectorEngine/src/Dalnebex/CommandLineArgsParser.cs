/*
 * Reads the process arguments once, inside the private constructor, to choose a config file path
 * and a list of upgrades to skip. Create reads Environment.GetCommandLineArgs, while CreateForTest
 * accepts any argument source. The argument at index 1 becomes the config path unless it starts
 * with skipUpgrades, and a skipUpgrades=a,b argument anywhere fills SkipUpgrades. Any exception is
 * logged rather than thrown, keeping whatever was set before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace APIConnectorEngine.Dalnebex
{
    /// <summary>
    /// Class that parses command line args one by one, at see fit.
    /// </summary>
    public class CommandLineArgsParser
    {
        private static readonly string DefaultConfigFileName = "deploy.config";
        private static readonly string DefaultConfigFileExt = ".config";

        private static readonly string SkipUpgradesArg = "skipUpgrades";

        private readonly string _relativeConfigFilePath = $"{DefaultConfigFileName}";
        private readonly List<string> _skipUpgrades = new List<string>();

        public static CommandLineArgsParser Create(Action<String> logger)
        {
            return new CommandLineArgsParser(logger, Environment.GetCommandLineArgs);
        } // CommandLineArgsParser

        public static CommandLineArgsParser CreateForTest(Action<String> logger, Func<string[]> argsFunc)
        {
            return new CommandLineArgsParser(logger, argsFunc);
        } // CreateForTest()

        public string RelativeConfigFilePath => _relativeConfigFilePath;

        public List<string> SkipUpgrades => _skipUpgrades;

        private CommandLineArgsParser(Action<String> logger, Func<string[]> argsFunc)
        {
            try
            {
                var args = argsFunc();

                var successfullyParsedValues = new List<string>();

                // Index 0 is skipped because Environment.GetCommandLineArgs puts the program name
                // there.
                if (args.Length > 1)
                {
                    var arg1 = args[1];
                    // The prefix test ignores case, so "SKIPUPGRADES=x" in this position is not
                    // taken as a config path.
                    if (!string.IsNullOrEmpty(arg1) && !arg1.ToLowerInvariant().StartsWith(SkipUpgradesArg.ToLowerInvariant()))
                    {
                        _relativeConfigFilePath = arg1;
                        successfullyParsedValues.Add($"config='{arg1}'");
                    }
                }

                if (args.Any(arg => arg != null && arg.ToLowerInvariant().StartsWith(SkipUpgradesArg.ToLowerInvariant())))
                {
                    // If two arguments start with skipUpgrades, Single throws
                    // InvalidOperationException; the catch below logs it and SkipUpgrades stays
                    // empty.
                    var arg = args.Single(arg => arg.ToLowerInvariant().StartsWith(SkipUpgradesArg.ToLowerInvariant()));
                    var parts = arg.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);

                    // "skipUpgrades=a,b" splits into two parts and is used; "skipUpgrades" alone
                    // gives one part and "skipUpgrades=a=b" gives three, so both are ignored.
                    if (parts.Length == 2)
                    {
                        // Empty entries are dropped, so "a,,b" yields ["a", "b"], and "," yields
                        // nothing, which leaves the list unchanged.
                        var skipUpgrades = parts[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        if (skipUpgrades.Length > 0)
                        {
                            _skipUpgrades = new List<string>(skipUpgrades);
                            successfullyParsedValues.Add(arg);
                        }
                    }
                }

                if(successfullyParsedValues.Count > 0)
                {
                    logger($"CommandLineArgsParser: Parsed command line args: {string.Join(" ", successfullyParsedValues)}");
                }
                else
                {
                    logger($"CommandLineArgsParser: No command line args parsed.");
                }
            }
            catch (Exception e)
            {
                var failureMessage = $"Failed to parse command line args!";
                logger($"CommandLineArgsParser: {failureMessage} Exception={e}");
            }
        } // CommandLineArgsParser()
    } // CommandLineArgsParser
} // APIConnectorEngine.Qwc
