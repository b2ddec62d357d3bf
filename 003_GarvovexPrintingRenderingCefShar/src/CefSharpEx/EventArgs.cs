/*
 * Event arguments for screenshot and console-message filters. A screenshot starts accepted and a
 * handler may clear Accept, while a console message's Filter flag can only be switched on.
 */
using System;
using CefSharp;

namespace Garvovex.Printing.Rendering.CefSharp.CefSharpEx
{
    public class FilterScreenshotEventArgs : EventArgs
    {
        public FilterScreenshotEventArgs(BitmapInfo screenshotInfo, int frameId)
        {
            ScreenshotInfo = screenshotInfo;
            FrameId = frameId;
            Accept = true;
        }

        public BitmapInfo ScreenshotInfo { get; private set; }
        public int FrameId { get; private set; }
        public bool Accept { get; set; }
    }

    public class FilterConsoleMessageEventArgs : ConsoleMessageEventArgs
    {
        private bool _filter;

        public FilterConsoleMessageEventArgs(LogSeverity logSeverity, string message, string source, int line)
            : base(logSeverity, message, source, line)
        {
        }

        /// <summary>
        /// The setter OR-assigns, so once any handler sets true it stays true and later assignments
        /// of false are ignored.
        /// </summary>
        public bool Filter { get => _filter; set => _filter |= value; }
    }
}
