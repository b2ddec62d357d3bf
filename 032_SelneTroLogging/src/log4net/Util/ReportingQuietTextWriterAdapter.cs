/*
 * Wraps a log4net text writer and, after each write, encodes the same characters with the writer's
 * encoding and passes the bytes to a BytesWritten callback, so the caller can track how many bytes
 * went out. Failures in the callback are logged and swallowed, so they do not interrupt logging.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using log4net.Util;

namespace SelneTro.Logging.log4net.Util
{
    public class ReportingQuietTextWriterAdapter : TextWriterAdapter
    {
        #region Fields

        private readonly BytesWritten _bytesWritten;

        private static readonly Type _declaringType = typeof(ReportingQuietTextWriterAdapter);

        #endregion

        #region Constructor

        public ReportingQuietTextWriterAdapter(TextWriter writer, BytesWritten bytesWritten)
            : base(writer)
        {
            if (bytesWritten == null)
            {
                throw new ArgumentNullException("bytesWritten");
            }

            _bytesWritten = bytesWritten;
        }

        #endregion

        #region Overriden implementation of TextWriterAdapter

        public override void Write(char value)
        {
            // The text is written first, so a write that throws is not reported.
            base.Write(value);
            // Bytes are counted in the underlying writer's encoding, so with UTF-8 a single é
            // reports two bytes.
            var buffer = Encoding.GetBytes(new[] { value });
            ReportBytesWritten(buffer);
        }

        public override void Write(char[] buffer, int index, int count)
        {
            base.Write(buffer, index, count);
            var bytes = Encoding.GetBytes(buffer, index, count);
            ReportBytesWritten(bytes);
        }

        public override void Write(string value)
        {
            base.Write(value);
            var buffer = Encoding.GetBytes(value);
            ReportBytesWritten(buffer);
        }

        #endregion

        #region Private methods

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "log4net.Util.LogLog.Warn(System.Type,System.String,System.Exception)")]
        private void ReportBytesWritten(byte[] buffer)
        {
            try
            {
                // This runs once per write call, so a string is reported as one buffer rather than
                // one buffer per character.
                _bytesWritten(buffer);
            }
            catch (Exception exc)
            {
                LogLog.Warn(_declaringType, "Failed to report the bytes written.", exc);
            }
        }

        #endregion
    }
}
