/*
 * Base for objects that work on one CefTab: it logs the tab's JavaScript console messages at debug
 * level through the given log, and on Dispose it runs the subclass cleanup hook and then detaches
 * from the tab, under a lock shared with subclasses.
 */
using System;
using CefSharp;
using log4net;

namespace Garvovex.Printing.Rendering.CefSharp.Browser
{

    public abstract class CefTabContext : MarshalByRefObject, IDisposable
    {
        private bool _disposed;
        protected readonly object DisposeLock = new object(); 

        protected CefTabContext(CefTab tab, ILog log)
        {
            Tab = tab;
            Log = log;
            Tab.ConsoleMessage += ConsoleMessage;
        }

        /// <summary>
        /// The finalizer passes false, so it only marks the object disposed; the console handler
        /// and the tab reference stay in place.
        /// </summary>
        ~CefTabContext()
        {
            Release(false);
        }

        public void Dispose()
        {
            Release(true);
        }

        /// <summary>
        /// InnerRelease runs before Tab and Log are set to null, so subclass cleanup can still use
        /// both; the _disposed flag makes any second call do nothing.
        /// </summary>
        public void Release(bool disposing)
        {
            lock (DisposeLock)
            {
                if (!_disposed)
                {
                    if (disposing)
                    {
                        InnerRelease();
                        Tab.ConsoleMessage -= ConsoleMessage;
                        Tab = null;
                        Log = null;
                    }
                    _disposed = true;
                }
            }
        }

        protected virtual void InnerRelease()
        {
        }

        private void ConsoleMessage(object sender, ConsoleMessageEventArgs args)
        {
            Log.Debug($"JavaScript file: {args.Source}, line {args.Line}, message: {args.Message}");
        }

        protected CefTab Tab { get; private set; }

        public ILog Log { get; private set; }
    }
}
