/*
 * Progress sink for the web server that ignores progress and completion calls and reports
 * cancellation from a flag.
 */
using System;
using APIConnectorInterfaces.Interfaces;

namespace APIConnectorEngine.Dalnebex.WebServer
{
    class WebServerProgress : IProgress
    {
        internal bool Cancelled = false;

        void IProgress.Set(int max, int current, string msg)
        {
        }

        void IProgress.Finish()
        {
        }

        bool IProgress.Cancelled { get { return Cancelled; } }
    }
}
