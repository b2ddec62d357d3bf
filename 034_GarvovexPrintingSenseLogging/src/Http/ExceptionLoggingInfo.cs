/*
 * Holds the status code, message and parameter text that HttpLogEngine gathers for one handled
 * request.
 */
namespace Garvovex.Printing.Sense.Logging.Http
{
    public class ExceptionLoggingInfo
    {
        public int LogStatusCode { get; set; }
        public string LogStatusMessage { get; set; }
        public string LogErrorParameters { get; set; }
    }
}
