/*
 * Runs a program with arguments, a command list and optional environment variables. One overload
 * fills caller-supplied lists with standard and error output and returns an int; the other returns
 * a ProgramRunResult.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IProgramRunner
    {
        int RunCommandsUsingProgram(string program, string arguments, List<string> commands, List<string> stdOutput, List<string> errorOutput, Dictionary<string, string> environmentVariables = null);
        ProgramRunResult RunCommandsUsingProgram(string program, string arguments, List<string> commands, Dictionary<string, string> environmentVariables = null);
    }
}
