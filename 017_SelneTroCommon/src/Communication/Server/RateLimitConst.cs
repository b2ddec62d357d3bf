/*
 * Rate limit constants: request count 60, polling time offset 30.
 */
namespace SelneTro.Common.Communication.Server
{
    public static class RateLimitConst
    {
        public const int NO_OF_REQUESTS = 60;
        public const int POLLING_TIME_OFFSET = 30;
    }
}
