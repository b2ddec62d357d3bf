/*
 * ISO 8601 styles: Basic omits separators, and Extended includes them.
 */
using SelneTro.Logging.log4net.DateFormatter;

namespace SelneTro.Logging.log4net.DateFormatter
{
    public enum Iso8601Format
    {
        Basic,
        Extended
    }
}
