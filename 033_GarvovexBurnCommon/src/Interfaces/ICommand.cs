/*
 * The engine's launch settings: action, resume type, display mode, relation type and the raw
 * argument strings.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface ICommand
    {
        LaunchAction Action { get; }
        ResumeType Resume { get; }
        Display Display { get; }
        RelationType Relation { get; }
        string[] CommandLineArgs { get; }
    }
}
