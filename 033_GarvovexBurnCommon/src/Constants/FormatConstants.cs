/*
 * Custom date-time format with milliseconds; its Z is literal text, so callers should format UTC
 * values.
 */
namespace Garvovex.Burn.Common.Constants
{
    public class FormatConstants
    {
        public const string ISO8601_FORMAT = "yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'";
    }
}
