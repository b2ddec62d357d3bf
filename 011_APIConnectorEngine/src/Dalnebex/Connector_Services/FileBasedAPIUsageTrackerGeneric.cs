/*
 * Logs API calls to per-day text files in a folder and lets the same folder be read back as a set
 * of logs. TrackAPICall composes one tab-separated line per call and appends it to a file named
 * after the provider and that day's date. GetIDs, GetContents and Delete address those files by
 * file name. The folder is created on construction, and subclasses supply RunLocked, which wraps
 * only the file append, so keeping concurrent writers apart is up to them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorEngine.Dalnebex.Connector_Services
{
    public abstract class FileBasedAPIUsageTrackerGeneric : IAPIUsageTracker, ILogReader
    {
        #region Private variables

        protected readonly string ProviderName;

        protected readonly string LogDir;

        protected readonly IQwcLogger Logger;
        #endregion

        protected abstract void RunLocked(Action a);

        /// <summary>
        /// Fixed values written into every line between the elapsed time and the provider name;
        /// null adds nothing.
        /// </summary>
        private readonly string[] _additionalInfoForAllLogEntries;

        public FileBasedAPIUsageTrackerGeneric(string folder,
                                               string providerName,
                                               IQwcLogger logger,
                                               string[] additionalInfoForAllLogEntries)
        {
            ProviderName = providerName;
            LogDir = folder;
            Logger = logger;
            _additionalInfoForAllLogEntries = additionalInfoForAllLogEntries;

            if (!Directory.Exists(LogDir))
            {
                Directory.CreateDirectory(LogDir);
            }
        }

        public FileBasedAPIUsageTrackerGeneric(string folder,
                                               string providerName,
                                               IQwcLogger logger) : this(folder, providerName, logger, null)
        {
        }
        public IEnumerable<LogFile> GetIDs()
        {
            // Only .txt files directly in the folder are listed, identified by file name;
            // enumeration is lazy, so the folder is read when the result is iterated.
            return Directory.EnumerateFiles(LogDir, "*.txt").Select(a =>
            {
                var fi = new FileInfo(a);
                return new LogFile
                {
                    ID = fi.Name, LastWritten = fi.LastWriteTime, Size = fi.Length
                };
            });
        }

        public string GetContents(string id)
        {
            // The id is a file name relative to the log folder, as returned by GetIDs.
            return Files.ReadTextFileEvenIfOpen(Path.Combine(LogDir, id));
        }

        public void Delete(string id)
        {
            File.Delete(Path.Combine(LogDir, id));
        }

        #region Tracker methods

        public void TrackAPICall(DateTime start, TrackingInfo trackingInfo)
        {
            /* compose a line in the usage tracking file */
            var dt = DateTime.Now;

            // Instances without a provider name can only list, read and delete logs; tracking
            // throws QwcException.
            if (String.IsNullOrEmpty(ProviderName))
            {
                throw new QwcException("Connector ID not set, this instance can only " +
                                       "be used via the ILoggerReadable interface.");
            }

            // The file is chosen from the end time, so a call that runs past midnight is logged in
            // the next day's file, named provider_dd_MM_yyyy.txt.
            var filePath = Path.Combine(LogDir, ProviderName +
                                                "_" + dt.EXT_ToStringInvariant("dd_MM_yyyy") + ".txt");

            var textToLog = new List<string>();

            // Elapsed time is truncated to whole milliseconds: 1234.9 ms is logged as 1234.
            double timeTakenMs = (int)(dt - start).TotalMilliseconds;

            // Field order: end timestamp with milliseconds, elapsed ms, additional info, provider
            // name, then each trackingInfo entry.
            textToLog.Add(dt.EXT_ToStringInvariant(CONSTS.FormatStrings.DATE_TIME_FORMAT_STRING_WITH_MS));
            textToLog.Add(Parsing.FormatToPointDecimal(timeTakenMs));

            if (_additionalInfoForAllLogEntries != null)
            {
                foreach (var s in _additionalInfoForAllLogEntries)
                {
                    textToLog.Add(s);
                }
            }

            textToLog.Add(ProviderName);

            if (trackingInfo != null)
            {
                foreach (var s in trackingInfo)
                {
                    textToLog.Add(s);
                }
            }

            RunLocked(() =>
            {
                try
                {
                    // Tabs inside a field are replaced with [TAB] so they cannot shift columns;
                    // null fields stay null and String.Join writes them as empty.
                    var entries =
                        textToLog.Select(a => a == null ? a : a.Replace("\t", "[TAB]"));
                    // Any exception from the append is caught and ignored, so a logging failure
                    // never reaches the caller.
                    File.AppendAllText(filePath, String.Join("\t", entries) + Environment.NewLine);
                }
                catch (Exception)
                {
                }
            });
        }
        #endregion
    }
}
