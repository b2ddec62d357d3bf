/*
 * Thread-shared request count: Increment and Decrement change it atomically, ResetRequestCounter
 * sets it to zero, and Count returns the value read plainly.
 */
using System.Threading;

namespace Garvovex.Printing.Rendering.CefSharp.CefSharpEx
{
    public class RequestCounter
    {
        private int _requestCounter;

        internal void ResetRequestCounter()
        {
            Interlocked.Exchange(ref _requestCounter, 0);
        }

        internal int Count()
        {
            return _requestCounter;
        }

        public void Increment()
        {
            Interlocked.Increment(ref _requestCounter);
        }

        internal void Decrement()
        {
            Interlocked.Decrement(ref _requestCounter);
        }
    }
}
