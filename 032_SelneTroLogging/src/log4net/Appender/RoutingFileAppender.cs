/*
 * Writes each event to the file whose path the event carries in a named property, so one appender
 * can feed many files; events without that path are dropped. Writing is either synchronous,
 * opening the file in append mode for every event, or asynchronous through a nested writer that
 * owns one thread, a queue and a signal. The BackgroundWriting property creates or disposes that
 * writer. Closing or disposing the appender also disposes it, which blocks until the queued rows
 * are written. Write failures go to log4net's internal log and are not thrown back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using log4net.Appender;
using log4net.Core;
using log4net.Util;

namespace SelneTro.Logging.log4net.Appender
{
    /// <summary>
    /// Formats and appends log messages to different file based on a <see cref="LoggingEvent"/> property.
    /// </summary>
    public sealed class RoutingFileAppender : AppenderSkeleton, IDisposable
    {
        #region Members

        /// <summary>
        /// Key of the event property that holds the target path; its value must be a non-empty
        /// string.
        /// </summary>
        private const string FILE_PATH_PROPERTY = "SelneTro.Logging.log4net.Appender.RoutingFileAppender.FilePath";
        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;
        private BackgroundWriter _backgroundWriter;
        private bool _isBackgroundWriting;
        /// <summary>
        /// Guards BackgroundWriting, so creating or disposing the background writer happens
        /// together with the flag change.
        /// </summary>
        private volatile object _synchLock = new Object();
        /// <summary>
        /// The background writer captures this encoding when it is created, which is why the setter
        /// refuses changes while background writing is on.
        /// </summary>
        private Encoding _encoding = Encoding.Default;

        /// <summary>
        /// Encoding to be used by file stream-writers.
        /// </summary>
        public Encoding Encoding
        {
            get
            {
                return _encoding;
            }
            set
            {
                if (_encoding != value)
                {
                    // While background writing is on, a change is ignored, and an assertion fails
                    // only under an attached debugger. To change it, turn BackgroundWriting off,
                    // set Encoding, then turn it back on.
                    if (this.BackgroundWriting)
                    {
                        // Do not set
                        if (System.Diagnostics.Debugger.IsAttached)
                        {
                            // Indicate that there is a problem while debugging, but "continue" without exception in release.
                            System.Diagnostics.Debug.Fail("Cannot set Encoding when instance is background writing.");
                        }
                    }
                    else
                    {
                        _encoding = value;
                    }
                }
            }
        }

        /// <summary>
        /// Boolean indicating if the log-row should be written asynchronously when set,
        /// or synchronously when not.
        /// </summary>
        public bool BackgroundWriting
        {
            get
            {
                lock (this._synchLock)
                {
                    return this._isBackgroundWriting;
                }
            }
            set
            {
                lock (this._synchLock)
                {
                    this._isBackgroundWriting = value;
                    // Enabling twice keeps the existing writer. Disabling disposes it, which waits
                    // for its queued rows to be written.
                    if (_isBackgroundWriting)
                    {
                        if (_backgroundWriter == null)
                        {
                            _backgroundWriter = new BackgroundWriter(Encoding);
                        }
                    }
                    else
                    {
                        if (_backgroundWriter != null)
                        {
                            _backgroundWriter.Dispose();
                            _backgroundWriter = null;
                        }
                    }
                }
            }
        }

        #endregion

        #region Instance Methods

        /// <summary>
        /// Determines file-path from a <see cref="LoggingEvent"/>-property and appends the rendered log-row to that file. Creates the file if it doesn't exist.
        /// </summary>
        /// <param name="loggingEvent">The logging event to render and write.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope"), SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes"), SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "log4net.Util.LogLog.Error(System.Type,System.String,System.Exception)"), SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "log4net.Util.LogLog.Debug(System.Type,System.String)")]
        protected override void Append(LoggingEvent loggingEvent)
        {
            if (loggingEvent == null)
            {
                throw new ArgumentNullException("loggingEvent");
            }

            // LookupProperty also searches log4net's wider property contexts, so the path can come
            // from the event itself or from context properties.
            string path = loggingEvent.LookupProperty(FILE_PATH_PROPERTY) as string;
            if (string.IsNullOrEmpty(path))
            {
                if (LogLog.IsDebugEnabled)
                {
                    LogLog.Debug(_declaringType, "File path property not set. Logging ignored.");
                }
                return;
            }

            try
            {
                if (BackgroundWriting)
                {
                    // The row is rendered on the logging thread, so its text is fixed before it is
                    // queued; only the file I/O is deferred.
                    using (StringWriter stringWriter = new StringWriter(new StringBuilder(), CultureInfo.InvariantCulture))
                    {
                        RenderLoggingEvent(stringWriter, loggingEvent);
                        stringWriter.Flush();
                        _backgroundWriter.Queue(path, stringWriter.ToString());
                    }
                }
                else
                {
                    // Creates the file if it is missing and lets others read it while it is open.
                    // The file is closed again after this single row.
                    using (StreamWriter log = new StreamWriter(
                                File.Open(path, FileMode.Append, FileAccess.Write, FileShare.Read),
                                _encoding))
                    {
                        RenderLoggingEvent(log, loggingEvent);
                    }
                }
            }
            catch (Exception e)
            {
                if (LogLog.IsErrorEnabled)
                {
                    LogLog.Error(_declaringType, "Logging failed.", e);
                }
            }
        }

        protected override void OnClose()
        {
            if (_backgroundWriter != null)
            {
                _backgroundWriter.Dispose();
                _backgroundWriter = null; // explicit here since OnClose may be called more than once.
            }

            base.OnClose();
        }

        #endregion

        #region NestedTypes

        /// <summary>
        /// Owns one writer thread for all target files and writes rows in the order they were
        /// queued.
        /// </summary>
        private class BackgroundWriter : IDisposable
        {
            #region Members

            private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;
            private readonly Thread _thread;
            /// <summary>
            /// Manual-reset signal that stays set until the writer thread drains the queue, so rows
            /// queued during a write are picked up on the next pass.
            /// </summary>
            private readonly ManualResetEvent _triggerWrite = new ManualResetEvent(false);
            /// <summary>
            /// Shared between Queue callers and the writer thread; every access holds its lock.
            /// </summary>
            private readonly List<LogItem> _logQueue = new List<LogItem>();
            private readonly Encoding _encoding;
            private bool _disposed;

            #endregion

            #region InstanceMethods

            public BackgroundWriter(Encoding encoding)
            {
                _encoding = encoding;

                // A new thread is foreground by default, so the process does not exit while it
                // runs; Dispose is what ends it.
                _thread = new Thread(ThreadWriter) { Name = "RoutingFileAppender Background Writer" };
                _thread.Start();
            }

            /// <summary>
            /// Queues the log-rows to be written in background. Use same operating-system/user for filePath paths.
            /// Throws <see cref="ObjectDisposedException"/> if called after dispose.
            /// </summary>
            /// <param name="fileName">Path to file to write to.</param>
            /// <param name="logRow">Log row to write to file.</param>
            public void Queue(string fileName, string logRow)
            {
                // Rows queued after Dispose would never be written, so they are rejected.
                if (_disposed)
                {
                    throw new ObjectDisposedException(_declaringType.FullName);
                }
                if (fileName == null)
                {
                    throw new ArgumentNullException("fileName");
                }
                if (logRow == null)
                {
                    throw new ArgumentNullException("logRow");
                }
                LogItem logItem = new LogItem(fileName, logRow);
                lock (_logQueue)
                {
                    // The signal is set under the same lock the writer thread uses to drain and
                    // reset. A row added after a drain therefore always leaves the signal set for
                    // the next pass.
                    _logQueue.Add(logItem);
                    _triggerWrite.Set();
                }
            }

            [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes"), SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "log4net.Util.LogLog.Error(System.Type,System.String,System.Exception)")]
            private void ThreadWriter()
            {
                while (true)
                {
                    // Wait for data.
                    try
                    {
                        // Once disposed, the thread skips waiting and goes straight to a final
                        // drain.
                        if (!_disposed)
                        {
                            _triggerWrite.WaitOne();
                        }
                    }
                    catch (ThreadAbortException)
                    {
                        _disposed = true;
                    }
                    catch
                    {
                        // Ignore, most likely a Thread-Reset-exception. Should use .Interrupt
                        // but is claimed to work anyway.
                    }

                    // Read before draining. When set, the rows queued so far are written in this
                    // pass and then the loop ends.
                    bool stop = _disposed;
                    LogItem[] logItems;
                    lock (_logQueue)
                    {
                        // Taking the rows out under the lock keeps file I/O outside it, so Queue
                        // callers never wait on disk writes.
                        logItems = _logQueue.ToArray();
                        _logQueue.Clear();
                        // The reset happens inside the lock, after the queue is emptied, so a
                        // signal from a later Queue call is not erased.
                        _triggerWrite.Reset();
                    }

                    foreach (LogItem logItem in logItems)
                    {
                        try
                        {
                            // Empty and whitespace-only rows are skipped.
                            if (!string.IsNullOrWhiteSpace(logItem.LogRow))
                            {
                                // Each row opens, appends to and closes its file. If one fails,
                                // the error is logged and the remaining rows are still written.
                                File.AppendAllText(logItem.FileName, logItem.LogRow, _encoding);
                            }
                        }
                        catch (Exception e)
                        {
                            if (LogLog.IsErrorEnabled)
                            {
                                LogLog.Error(_declaringType, "Logging failed.", e);
                            }
                        }
                    }

                    if (stop)
                    {
                        break;
                    }
                }
            }

            #endregion

            #region NestedTypes

            /// <summary>
            /// Item queued for background logging.
            /// </summary>
            private struct LogItem
            {
                /// <summary>
                /// Path to file to log to.
                /// </summary>
                public readonly string FileName;

                /// <summary>
                /// Rendered log-row.
                /// </summary>
                public readonly string LogRow;

                /// <summary>
                /// Constructor setting fields.
                /// </summary>
                /// <param name="fileName">Path to file to log to.</param>
                /// <param name="logRow">Rendered log-row.</param>
                public LogItem(string fileName, string logRow)
                {
                    FileName = fileName;
                    LogRow = logRow;
                }
            }

            #endregion

            #region IDisposable Members

            public void Dispose()
            {
                if (!_disposed)
                {
                    // The flag is set before signalling, so the woken thread sees it, drains once
                    // and exits. Join then blocks until that last pass has written everything
                    // queued.
                    _disposed = true;

                    // Stop thread looping (trigger).
                    _triggerWrite.Set();

                    // Join (wait) thread. Do not dispose app-instance
                    _thread.Join();

                    // Disposed only after Join, when the thread no longer touches the signal.
                    _triggerWrite.Dispose();

                    GC.SuppressFinalize(this);
                }
            }

            #endregion
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Needed since this class instantiate objects that are IDisposable.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_backgroundWriter")]
        public void Dispose()
        {
            // In log4net, Close runs OnClose, which disposes the background writer and so flushes
            // its queue.
            base.Close();

            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
