/*
 * Adds integrity data to the size- and time-rolling file appender. Bytes reported to BytesWritten
 * are copied into in-memory buffers: one spans a whole file section and is signed into a footer
 * line, and one spans a caller-marked range of rows and is turned into a checksum. The signature
 * and checksum algorithms are static, so every instance shares them, and each has its own
 * reader-writer lock. Each event carries this appender in its properties under the appender's
 * name. Code handling the event can therefore reach StartCalculateChecksum and
 * StopCalculateChecksum, which must be called in that order around the bytes to be checked.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Threading;
using log4net.Core;
using log4net.Util;
using SelneTro.Logging.Utility;
using SelneTro.Logging.log4net.Util;

namespace SelneTro.Logging.log4net.Appender
{
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "The base class, AppenderSkeleton, implements another pattern to free resoures, OnClose is called via the finalizer.")]
    public class QSChecksumRollingFileAppender : QSRollingFileAppender, IChecksumController
    {
        #region Members

        /// <summary>
        /// The footer line reads "Signature:", a tab, then the digest converted with ToHexString.
        /// </summary>
        private const string SIGNATURE_PREFIX = "Signature:\t";
        /// <summary>
        /// Collects the bytes reported since the last WriteHeader while WriteFileSignature is on.
        /// It is null when signing is off or no section has started.
        /// </summary>
        private MemoryStream _fileBytesMemoryStream;
        /// <summary>
        /// Collects the bytes reported between StartCalculateChecksum and StopCalculateChecksum. It
        /// is null outside such a span, and that null is how BytesWritten knows not to record.
        /// </summary>
        private MemoryStream _rowBytesMemoryStream;
        private bool _writeFileSignature;

        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;
        private static IDigestAlgorithm _signatureAlgorithm;
        private static IDigestAlgorithm _checksumAlgorithm;
        /// <summary>
        /// Separate locks let many threads digest at the same time, while a Set call waits for
        /// running digests to finish before it swaps the algorithm.
        /// </summary>
        private static readonly ReaderWriterLockSlim _signatureAlgorithmLock = new ReaderWriterLockSlim();
        private static readonly ReaderWriterLockSlim _checksumAlgorithmLock = new ReaderWriterLockSlim();

        #endregion

        #region Public Interface

        public static void SetSignatureAlgorithm(IDigestAlgorithm signatureAlgorithm)
        {
            try
            {
                _signatureAlgorithmLock.EnterWriteLock();
                _signatureAlgorithm = signatureAlgorithm;
            }
            finally
            {
                _signatureAlgorithmLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Returns the digest of the bytes. When no algorithm has been set, it reports to log4net's
        /// internal log and returns an empty array instead of failing.
        /// </summary>
        public static byte[] CreateSignature(byte[] plainbytes)
        {
            try
            {
                _signatureAlgorithmLock.EnterReadLock(); 
                if (_signatureAlgorithm != null)
                {
                    return _signatureAlgorithm.Digest(plainbytes);
                }
                else
                {
                    if (LogLog.IsErrorEnabled)
                    {
                        LogLog.Error(_declaringType, "Signature algorithm is not set.");
                    }

                    return new byte[] { };
                }
            }
            finally
            {
                _signatureAlgorithmLock.ExitReadLock();
            }
        }

        public static void SetRowChecksumAlgorithm(IDigestAlgorithm checksumAlgorithm)
        {
            try
            {
                _checksumAlgorithmLock.EnterWriteLock();
                _checksumAlgorithm = checksumAlgorithm;
            }
            finally
            {
                _checksumAlgorithmLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Same contract as CreateSignature, but it uses the row checksum algorithm and its own
        /// lock.
        /// </summary>
        public static byte[] CreateRowChecksum(byte[] plainbytes)
        {
            try
            {
                _checksumAlgorithmLock.EnterReadLock(); 
                if (_checksumAlgorithm != null)
                {
                    return _checksumAlgorithm.Digest(plainbytes);
                }
                else
                {
                    if (LogLog.IsErrorEnabled)
                    {
                        LogLog.Error(_declaringType, "Checksum algorithm is not set.");
                    }

                    return new byte[] { };
                }
            }
            finally
            {
                _checksumAlgorithmLock.ExitReadLock();
            }
        }

        public bool WriteFileSignature
        {
            get
            {
                return _writeFileSignature;
            }
            set
            {
                _writeFileSignature = value;

                // Turning signing off drops the file buffer, so BytesWritten and WriteFooter stop
                // using it. Turning it on only takes effect at the next WriteHeader, which creates
                // a new buffer.
                if (!_writeFileSignature)
                {
                    _fileBytesMemoryStream = null;
                }
            }
        }

        #endregion

        #region Constructor

        public QSChecksumRollingFileAppender()
        {
        }

        #endregion

        #region Overridden Methods

        protected override void Append(LoggingEvent loggingEvent)
        {
            if (loggingEvent == null)
            {
                throw new ArgumentNullException("loggingEvent");
            }
            // Stores this instance in the event under the appender's own name before the base
            // class handles the event.
            loggingEvent.Properties[Name] = this;
            base.Append(loggingEvent);
        }

        protected override void Append(LoggingEvent[] loggingEvents)
        {
            if (loggingEvents == null)
            {
                throw new ArgumentNullException("loggingEvents");
            }

            // Tags the whole batch the same way as the single-event overload before any of it is
            // passed on.
            foreach (LoggingEvent loggingEvent in loggingEvents)
            {
                loggingEvent.Properties[Name] = this;
            }

            base.Append(loggingEvents);
        }

        protected override void SetQWForFiles(TextWriter writer)
        {
            // Puts the reporting adapter between the file writer and the base class's counting
            // wrapper, with BytesWritten as its callback. That callback is the only code that
            // fills the two buffers.
            ReportingQuietTextWriterAdapter quietTextWriter = new ReportingQuietTextWriterAdapter(writer, BytesWritten);

            base.SetQWForFiles(quietTextWriter);
        }

        protected override void WriteHeader()
        {
            // A fresh buffer starts at every header, so the signature covers what is reported from
            // here to the footer. The header bytes are included only when the rolling base writes
            // a header, which it does only into an empty file.
            if (WriteFileSignature)
            {
                _fileBytesMemoryStream = new MemoryStream();
            }
            base.WriteHeader();
        }

        protected override void WriteFooter()
        {
            // The digest is taken over the buffer's contents before the signature line itself is
            // written.
            if (WriteFileSignature && Writer != null && _fileBytesMemoryStream != null)
            {
                Writer.WriteLine(SIGNATURE_PREFIX + CreateSignature(_fileBytesMemoryStream.ToArray()).ToHexString());
                _fileBytesMemoryStream.Close();
                _fileBytesMemoryStream = null;
            }
            base.WriteFooter();
        }

        #endregion

        private void BytesWritten(byte[] buffer)
        {
            // A reported chunk can go into both buffers, so a row checksum span and a file
            // signature can overlap freely.
            if (WriteFileSignature && _fileBytesMemoryStream != null)
            {
                _fileBytesMemoryStream.Write(buffer, 0, buffer.Length);
            }

            if (_rowBytesMemoryStream != null)
            {
                _rowBytesMemoryStream.Write(buffer, 0, buffer.Length);
            }
        }

        #region IChecksumController Implementation

        public void StartCalculateChecksum()
        {
            // A Start without a matching Stop is reported to the internal log and its bytes are
            // dropped; counting restarts from this call.
            if (_rowBytesMemoryStream != null)
            {
                if (LogLog.IsErrorEnabled)
                {
                    LogLog.Error(_declaringType, "StopCalculateChecksum never called.");
                }
                _rowBytesMemoryStream.Close();
            }
            _rowBytesMemoryStream = new MemoryStream();
        }

        public byte[] StopCalculateChecksum()
        {
            // Without a prior Start this returns an empty array. Otherwise the buffer is digested
            // once and cleared, so a second Stop also returns an empty array.
            if (_rowBytesMemoryStream != null)
            {
                var returnValue = _rowBytesMemoryStream.ToArray();
                _rowBytesMemoryStream.Close();
                _rowBytesMemoryStream = null;
                return CreateRowChecksum(returnValue);
            }

            return new byte[] { };
        }

        #endregion

        #region Override implementation of Appender

        protected override void OnClose()
        {
            // The base close runs first because log4net's text-writer close writes the footer, and
            // WriteFooter still needs the file buffer to build the signature.
            base.OnClose();

            if (_rowBytesMemoryStream != null)
            {
                _rowBytesMemoryStream.Close();
                _rowBytesMemoryStream = null;
            }
            if (_fileBytesMemoryStream != null)
            {
                _fileBytesMemoryStream.Close();
                _fileBytesMemoryStream = null;
            }
        }

        #endregion
    }
}
