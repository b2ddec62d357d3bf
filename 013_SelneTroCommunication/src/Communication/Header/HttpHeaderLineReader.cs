using System;
using System.Text;
using System.Threading;

namespace SelneTro.Communication.Communication.Header
{
    /// <summary>
    /// Reads one header line, ending with "\n", from a stream; the line is handed on with its line
    /// ending, and as an empty string when the stream ends first. Reading stops with
    /// HttpHeaderTooLarge once the header block passes MaxHeaderSizeBytes, and with a
    /// TimeoutException (the stream is closed) when a time-out is given and the line is not
    /// complete in time.
    /// </summary>
    public class HttpHeaderLineReader : IHttpHeaderLineReader
    {
        private readonly IAsyncStream _stream;
        private readonly ParseHeaderConfig _config;

        public HttpHeaderLineReader(IAsyncStream stream, ParseHeaderConfig config)
        {
            _stream = stream ?? throw new ArgumentNullException(nameof(stream));
            _config = config ?? throw new ArgumentNullException(nameof(config));
        }

        public void ReadLine(int timeOutMillis, int bytesRead, Action<string> onComplete, Action<Exception> onError)
        {
            var line = new StringBuilder();
            var tooLarge = false;
            var done = 0;
            var completed = false;
            Timer timer = null;
            if (timeOutMillis > 0)
            {
                timer = new Timer(_ =>
                {
                    if (Interlocked.Exchange(ref done, 1) != 0) return;
                    _stream.Close();
                    onError(new TimeoutException("No complete header line within " + timeOutMillis + " ms"));
                }, null, timeOutMillis, Timeout.Infinite);
            }

            _stream.ReadWhile(b =>
            {
                line.Append((char)b);
                if (bytesRead + line.Length > _config.MaxHeaderSizeBytes)
                {
                    tooLarge = true;
                    return false;
                }
                return b != (byte)'\n';
            },
            () =>
            {
                timer?.Dispose();
                if (Interlocked.Exchange(ref done, 1) != 0) return;
                if (tooLarge)
                {
                    onError(new GeneralCommunicationException(CommunicationErrorType.HttpHeaderTooLarge, 431));
                    return;
                }
                completed = true;
                onComplete(line.ToString());
            },
            ex =>
            {
                timer?.Dispose();
                // An exception thrown by onComplete comes back here and goes on to onError.
                if (Interlocked.Exchange(ref done, 1) != 0 && !completed) return;
                onError(ex);
            });
        }
    }
}
