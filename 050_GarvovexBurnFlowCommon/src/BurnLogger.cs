using System.Diagnostics;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Flow.Common
{
    /// <summary>
    /// Writes to the Burn engine's log once the bootstrapper has set the engine; before that, to
    /// the trace listeners.
    /// </summary>
    public class BurnLogger : IBurnLogger
    {
        public IEngine Engine { get; set; }

        /// <summary>
        /// With parameters, entry is a format string; without, it is written as it is.
        /// </summary>
        public void AppendToLog(string entry, params object[] parameters)
        {
            AppendToLog(parameters.Length == 0 ? entry : string.Format(entry, parameters), LogLevel.Standard);
        }

        public void AppendToLog(string entry, LogLevel logLevel)
        {
            if (Engine == null)
            {
                Trace.WriteLine(entry);
                return;
            }
            Engine.Log(logLevel, entry);
        }

        public void FootPrint(string footprint)
        {
            AppendToLog("Footprint: " + footprint, LogLevel.Verbose);
        }
    }
}
