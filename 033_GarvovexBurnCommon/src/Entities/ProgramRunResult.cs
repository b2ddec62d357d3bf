/*
 * Captures a process run's exit code together with its standard and error output lines.
 */
using System.Collections.Generic;

namespace Garvovex.Burn.Common.Entities
{
    public class ProgramRunResult
    {
        public int ExitCode;
        public List<string> StdOutput;
        public List<string> ErrOutput;
    }
}
