namespace SelneTro.Common.Security
{
    using System;
    using System.Threading;

    public class ThreadWrapper : IThreadWrapper
    {
        private readonly Thread _thread;

        public ThreadWrapper(ThreadStart start)
        {
            // A background thread, so the process can exit while it is still running.
            _thread = new Thread(start) { IsBackground = true };
        }

        public void Start() => _thread.Start();

        /// <summary>
        /// Sleeps the calling thread, not the wrapped one.
        /// </summary>
        public void Sleep(TimeSpan timeSpan) => Thread.Sleep(timeSpan);

        public void Abort() => _thread.Abort();
    }
}
