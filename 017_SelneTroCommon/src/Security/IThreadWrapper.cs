/*
 * Starts a thread, sleeps for a TimeSpan and aborts.
 */
namespace SelneTro.Common.Security
{
    using System;

    public interface IThreadWrapper
    {
        void Start();

        void Sleep(TimeSpan timeSpan);

        void Abort();
    }
}
