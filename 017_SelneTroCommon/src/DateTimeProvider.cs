using System;

namespace SelneTro.Common
{
    public class DateTimeProvider : IDateTimeProvider
    {
        /// <summary>
        /// Always UTC; callers that need local time convert it themselves.
        /// </summary>
        public DateTime UtcNow() => DateTime.UtcNow;
    }
}
