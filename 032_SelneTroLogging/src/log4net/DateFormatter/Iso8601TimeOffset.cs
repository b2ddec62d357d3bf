/*
 * Time offset choice; LocalTime is an alias for Local, and both have the value 0.
 */
using SelneTro.Logging.log4net.DateFormatter;

namespace SelneTro.Logging.log4net.DateFormatter
{
    public enum Iso8601TimeOffset
    {

        Local,
        Utc,
        LocalTime = Local
    }
}
