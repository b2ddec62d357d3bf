/*
 * Collects On* notifications from script code and turns them into manual-reset events that host
 * code can block on. Error callbacks store one exception under a lock and also set the valid and
 * rendered events, so a failed render never leaves EndRender waiting. A render cycle must run
 * BeginRender first, then trigger the render, then EndRender. Resize follows the same
 * reset-then-wait pattern with a fixed timeout.
 */
using log4net;
using System;
using System.Threading;

namespace Garvovex.Printing.Sense.Mashup
{
    public class JavaScriptCallBackObject : MarshalByRefObject
    {
        private readonly ManualResetEventSlim _ready = new ManualResetEventSlim(false);
        private readonly ManualResetEventSlim _rendered = new ManualResetEventSlim(false);
        private readonly ManualResetEventSlim _resize = new ManualResetEventSlim(false);
        private readonly ManualResetEventSlim _valid = new ManualResetEventSlim(false);
        private object _errLock = new object();
        private Exception _onErrorException;


        public ILog Log { get; set; }

        /// <summary>
        /// Returning null gives the remoting object an unlimited lease, so its proxy is not dropped
        /// while idle between callbacks.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void OnReady()
        {
            _ready.Set();
        }

        public void OnResize()
        {
            _resize.Set();
        }

        public void OnValid(string visualizationId)
        {
            _valid.Set();
        }

        public void OnRendered(string visualizationId)
        {
            _rendered.Set();
        }

        public void OnError(int errorCode, string errorMessage)
        {
            lock (_errLock)
            {
                // The error code is only logged and not kept in the exception, and the reload flag
                // is always true here.
                _onErrorException = new JavaScriptException(errorMessage, new Exception(errorMessage), true);

                if (Log != null)
                {
                    Log.Error($"JavaScriptCallBackObject error, code: {errorCode}, message: {errorMessage}");
                }
            }
            // No valid or rendered callback follows an error, so setting both events here lets
            // EndRender return and throw.
            _valid.Set();
            _rendered.Set();
        }

        public void OnArgError(string errorMessage, bool reloadBrowserTab, string argName)
        {
            lock (_errLock)
            {
                _onErrorException = new JavaScriptException(errorMessage,
                    new ArgumentException(errorMessage, argName), reloadBrowserTab);
            }
            _valid.Set();
            _rendered.Set();
        }

        public bool WaitForReady(TimeSpan timeout)
        {
            return _ready.Wait(timeout);
        }

        public void BeginRender()
        {
            lock (_errLock)
            {
                _onErrorException = null;
            }
            // The events are reset only after the error is cleared, so a signal left over from the
            // previous cycle cannot end this one early.
            _valid.Reset();
            _rendered.Reset();
        }

        public void EndRender(CancellationToken cancellationToken)
        {
            // There is no timeout; only cancellation, which throws OperationCanceledException,
            // stops the wait.
            _valid.Wait(cancellationToken);
            _rendered.Wait(cancellationToken);

            lock (_errLock)
            {
                if (_onErrorException != null)
                {
                    // The field is cleared before throwing, so the next EndRender does not throw
                    // the same error again.
                    var copy = _onErrorException;
                    _onErrorException = null;
                    throw copy;
                }
            }
        }

        public void BeginResize()
        {
            _resize.Reset();
        }

        public bool WaitForEndResize()
        {
            // The wait lasts 500 ms; false means no resize callback arrived in that time.
            return _resize.Wait(500);
        }
    }
}
