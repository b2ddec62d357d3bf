/*
 * Supplies the current UTC time through an injectable interface rather than a static clock.
 */
using System;

namespace SelneTro.Common
{
    public interface IDateTimeProvider
    {
        DateTime UtcNow();
    }
}
