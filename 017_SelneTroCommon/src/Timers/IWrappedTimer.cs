/*
 * A disposable timer whose due time and period can be changed; Change reports its result as a
 * bool.
 */
namespace SelneTro.Common.Timers
{
    using System;

    public interface IWrappedTimer : IDisposable
    {
        bool Change(TimeSpan dueTime, TimeSpan period);
    }
}
