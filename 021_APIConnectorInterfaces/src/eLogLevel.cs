/*
 * Log levels ordered Trace 1 to Off 5. The case variants are aliases, and DEBUG/debug map to
 * Trace.
 */
namespace APIConnectorInterfaces
{
	public enum eLogLevel {
        Trace = 1,
        Info = 2,
        Warn = 3,
        Error = 4,
        Off = 5,
        TRACE = Trace,
        trace = Trace,
        INFO = Info,
        WARN = Warn,
        ERROR = Error,
        DEBUG = Trace,
        debug = Trace,
    }
}
