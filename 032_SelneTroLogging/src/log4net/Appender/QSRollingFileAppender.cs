/*
 * Moves the active log file aside by size and, when MaximumFileTime is positive, by elapsed
 * minutes, checking both before each event is appended. A roll closes the file and moves it to a
 * sibling named after the UTC roll time with a .log extension. It then announces the move through
 * RolledFileEventWrapper and reopens the original path for appending. The file is opened only once
 * something is about to be logged. On activation, any non-empty file already at the path is rolled
 * first.
 */
using System;
using System.Globalization;
using System.IO;
using log4net.Appender;
using log4net.Core;
using log4net.Util;
using SelneTro.Logging.log4net.Util;
using SelneTro.Logging.Wrappers;

namespace SelneTro.Logging.log4net.Appender
{
    public class QSRollingFileAppender : FileAppender
    {
        /// <summary>
        /// 100 MiB, that is 104857600 bytes.
        /// </summary>
        const long DEFAULT_MAX_FILE_SIZE = 1024 * 1024 * 100;

        public string MaximumFileSize
        {
            get
            {
                return _maxFileSize.ToString(NumberFormatInfo.InvariantInfo);
            }
            set
            {
                // Accepts log4net size strings such as "10MB". A value that cannot be parsed keeps
                // the current limit.
                _maxFileSize = OptionConverter.ToFileSize(value, _maxFileSize > 0 ? _maxFileSize : DEFAULT_MAX_FILE_SIZE);
            }
        }

        /// <summary>
        /// Minutes between time-based rolls. Zero or a negative value, including the default of -1,
        /// turns time rolling off.
        /// </summary>
        public long MaximumFileTime
        {
            get { return _maximumFileTime; }
            set { _maximumFileTime = value; }
        }

        long _maxFileSize = DEFAULT_MAX_FILE_SIZE;
        long _maximumFileTime = -1;

        private static readonly Type _declaringType = typeof(QSRollingFileAppender);

        /// <summary>
        /// Uses UTC, matching the Z at the end of TIMESTAMP_FORMAT.
        /// </summary>
        private readonly Func<DateTime> _getCurrentTime = () => DateTime.UtcNow;

        private const string TIMESTAMP_FORMAT = "yyyy-MM-ddTHH.mm.ssZ";
        DateTime _lastRollOverTime;
        DateTime _nextRollByDateCheck;
        /// <summary>
        /// Set once by PrepareWriter and never cleared; until then SafeOpenFile does nothing.
        /// </summary>
        private bool _somethingIsAboutToBeLogged;

        protected bool RollByTime
        {
            get { return _maximumFileTime > 0; }
        }

        protected override void Append(LoggingEvent loggingEvent)
        {
            AdjustFileBeforeAppend();
            base.Append(loggingEvent);
        }

        protected void AdjustFileBeforeAppend()
        {
            var now = _getCurrentTime();

            // The time roll also requires a new second since the last roll. It then schedules the
            // next check MaximumFileTime minutes after this roll.
            if (RollByTime && (now >= _nextRollByDateCheck) && IsNewTimestampSinceLastRollover(now, _lastRollOverTime))
            {
                _lastRollOverTime = now;
                _nextRollByDateCheck = NextCheckDate(_lastRollOverTime, _maximumFileTime);
                RollFile();
            }
            // The size roll relies on SetQWForFiles having installed a CountingQuietTextWriter. It
            // also pushes the next time check forward, so a size roll restarts the time interval.
            if (((CountingQuietTextWriter)this.QuietWriter).Count > _maxFileSize && IsNewTimestampSinceLastRollover(now, _lastRollOverTime))
            {
                _lastRollOverTime = now;
                if (RollByTime)
                {
                    _nextRollByDateCheck = NextCheckDate(_lastRollOverTime, _maximumFileTime);
                }
                RollFile();
            }
        }

        protected override void SetQWForFiles(TextWriter writer)
        {
            QuietWriter = new CountingQuietTextWriter(writer, ErrorHandler);
        }

        protected static bool IsNewTimestampSinceLastRollover(DateTime now, DateTime lastRollover)
        {
            // Rolled names only have second resolution, so a second roll within the same second
            // would collide. A last roll at 10:00:00.2 and now at 10:00:00.9 gives false. Now at
            // 10:00:01.1 gives true, because the second changed even though less than a second has
            // passed.
            return (now - lastRollover) >= TimeSpan.FromSeconds(1)
                   || lastRollover.Second != now.Second;
        }

        protected void RollFile()
        {
            if (FileExists(this.File) && !FileIsEmpty(this.File)) // do not want to roll empty files
            {
                string rolledFilePath = CombinePath(this.File, _lastRollOverTime.ToString(TIMESTAMP_FORMAT, DateTimeFormatInfo.InvariantInfo), ".log");

                if (FileExists(rolledFilePath))
                {
                    // An existing target is left untouched and writing continues in the current
                    // file, so nothing is overwritten.
                    LogLog.Debug(_declaringType, string.Format("The file was meant to be rolled but a file with identical name ({0}) already exists, continuing writing to same file", rolledFilePath));
                }
                else
                {
                    CloseFile();
                    RollFile(File, rolledFilePath);
                    SafeOpenFile(File, true);
                }
            }
        }

        protected void RollFile(string fromFile, string toFile)
        {
            try
            {
                LogLog.Debug(_declaringType, "Moving [" + fromFile + "] -> [" + toFile + "]");
                MoveFile(fromFile, toFile);
                // Raised only after a successful move. A failed move goes to the ErrorHandler, and
                // the caller still reopens the original path.
                RolledFileEventWrapper.OnFileRolledEvent(toFile);
            }
            catch (Exception e)
            {
                ErrorHandler.Error("Exception while rolling file [" + fromFile + "] -> [" + toFile + "]", e, ErrorCode.GenericFailure);
            }
        }

        protected static string CombinePath(string path1, string path2, string newExtension)
        {
            // With ".log" passed in, app.txt becomes app_<timestamp>.log in the same folder.
            string extension = (newExtension ?? Path.GetExtension(path1)) ?? string.Empty;

            return Path.Combine(
              Path.GetDirectoryName(path1),
              Path.GetFileNameWithoutExtension(path1) + "_" + path2 + extension
            );
        }

        public override void ActivateOptions()
        {
            _lastRollOverTime = _getCurrentTime();

            if (this.RollByTime)
            {
                _nextRollByDateCheck = NextCheckDate(_lastRollOverTime, _maximumFileTime);
            }

            // Forced before the base activation so an existing file is appended to rather than
            // truncated. The RollFile call that follows then moves that file aside if it has
            // content.
            AppendToFile = true;
            base.ActivateOptions();
            RollFile();
        }

        private bool FileExists(string path)
        {
            using (SecurityContext.Impersonate(this))
            {
                return System.IO.File.Exists(path);
            }
        }

        private bool FileIsEmpty(string path)
        {
            using (SecurityContext.Impersonate(this))
            {
                var fileInfo = new FileInfo(path);
                return fileInfo.Length == 0;
            }
        }

        private void MoveFile(string fromFile, string toFile)
        {
            using (SecurityContext.Impersonate(this))
            {
                System.IO.File.Move(fromFile, toFile);
            }
        }

        protected override void WriteHeader()
        {
            // Keeps a header out of files that already hold data, such as a file being appended
            // to.
            if (FileIsEmpty(this.File))
            {
                base.WriteHeader();
            }
        }

        protected override void PrepareWriter()
        {
            _somethingIsAboutToBeLogged = true;
            base.PrepareWriter();
        }

        protected override void SafeOpenFile(string fileName, bool append)
        {
            // Activation and rolls therefore never create an empty file. The file is opened when
            // log4net prepares the writer for the first event.
            if (_somethingIsAboutToBeLogged)
            {
                base.SafeOpenFile(fileName, append);
            }
        }

        /// <summary>
        /// Adds the minutes to the given time: 10:00:00 plus 60 gives 11:00:00.
        /// </summary>
        protected static DateTime NextCheckDate(DateTime currentDateTime, long minutesToNextRollPoint)
        {
            var nextCheck = currentDateTime;
            nextCheck = nextCheck.AddMinutes(minutesToNextRollPoint);
            return nextCheck;
        }
    }
}
