using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IBurnLogger : ILogger
    {
        /// <summary>
        /// Settable, so the engine can be attached after the logger is created.
        /// </summary>
        IEngine Engine { get; set; }
        void AppendToLog(string entry, LogLevel logLevel);

        /// <summary>
        /// This function is just to create footprints in the log to make it easier to find where in the log something is happening.
        /// </summary>
        /// <param name="footprint"></param>
        void FootPrint(string footprint);
    }
}
