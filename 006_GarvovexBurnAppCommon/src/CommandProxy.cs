/*
 * Holds the launch action, resume type, display mode, relation type and command-line arguments of
 * a Burn command behind the ICommand interface.
 */
using System.Security;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.App.Common
{
    public class CommandProxy : ICommand
    {        
        public LaunchAction Action { get; private set; }
        public ResumeType Resume { get; private set; }
        public Display Display { get; private set; }
        public RelationType Relation { get; private set; }
        public string[] CommandLineArgs { get; set; }

        public string[] GetCommandLineArgs()
        {
            // Returns the stored array itself, so changes made by the caller show up through
            // CommandLineArgs.
            return CommandLineArgs;
        }

        /// <summary>
        /// Leaves every property at its default value. Only CommandLineArgs can be set afterwards.
        /// </summary>
        public CommandProxy()
        {
        }

        public CommandProxy(LaunchAction action, ResumeType resumeType, Display display, RelationType relation, string[] commandLineArgs)
        {
            Action = action;
            Resume = resumeType;
            Display = display;
            Relation = relation;
            CommandLineArgs = commandLineArgs;
        }
    }
}
