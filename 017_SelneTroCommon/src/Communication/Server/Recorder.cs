/*
 * Writes request recordings to files on a background thread started by the constructor.
 * QueueRecording only adds to a blocking queue. The thread takes each recording and appends its
 * formatted lines, in UTF-8, to the file RecordCommunication names for the recording's category. A
 * failed write is logged and the thread moves on to the next recording, while unexpected errors
 * start a fresh thread.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.Threading;
using SelneTro.Logging;

namespace SelneTro.Common.Communication.Server
{
    internal class Recorder : IRecorder
    {
        private readonly IServerGlobalParameters _globalParameters;
        /// <summary>
        /// The queue is unbounded, so QueueRecording never blocks. After Dispose, adding to it
        /// throws ObjectDisposedException.
        /// </summary>
        private readonly BlockingCollection<IRecording> _recordingQueue = new BlockingCollection<IRecording>();
        private readonly IQSLog _log;

        public Recorder(IQSLogManager logManager, IServerGlobalParameters globalParameters)
        {
            _globalParameters = globalParameters;
            _log = logManager.GetLogger(Facility.Common, GetType());
            StartRecorderThread();
        }

        public void QueueRecording(IRecording recording)
        {
            _recordingQueue.Add(recording);
        }

        private void StartRecorderThread()
        {
            // A background thread, so it does not keep the process alive on shutdown.
            var recorderThread = new Thread(RecorderThread) {IsBackground = true};
            recorderThread.Start();
        }

        private void RecorderThread()
        {
            try
            {
                while (true)
                {
                    // Take blocks until an item arrives. Once the collection is disposed, Take
                    // throws, and the thread ends.
                    var recording = _recordingQueue.Take();
                    try
                    {
                        // Only one thread consumes the queue at a time, so appends to a category's
                        // file never overlap.
                        File.AppendAllLines(_globalParameters.RecordCommunication.GetFilePathName(recording.Category), recording.AsFormattedLinesForFile(), Encoding.UTF8);
                    }
                    catch (Exception e)
                    {
                        _log.Warn("Failed to write recording to file", e);
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // Cancels the abort so the thread ends normally instead of the abort being raised
                // again.
                Thread.ResetAbort();
            }
            catch (ObjectDisposedException)
            {
                // The queue has been disposed; nothing more to drain, so the thread ends.
            }
            catch (Exception e)
            {
                _log.Error("An error occurred in recorder, restarting thread..", e);
                // The replacement starts after this loop has ended, so there is still only one
                // consumer, and recordings already queued stay in the queue for it.
                StartRecorderThread();
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_recordingQueue", Justification = "Disposal using null propagation is not recognized by code analysis")]
        public void Dispose()
        {
            // Recordings still in the queue are not written, and later QueueRecording calls throw.
            _recordingQueue?.Dispose();
        }
    }
}
