using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.IO.Compression;
using APIConnectorInterfaces;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorEngine.Dalnebex.Connector_Services
{
	/// <summary>
	/// Writes log entries as XML elements, one per line, to a daily text file. Subclasses supply
	/// RunLocked to serialise writes and event-id updates.
	/// </summary>
	public abstract class XmlFileLoggerGeneric : IQwcLogger, ILogReader, ISupportSimpleLogListener
	{
		/// <summary>
		/// Giving each log entry and ID allows us to group entries together when QVD generation is split over multiple logfiles
		/// (i.e. separate log files are generated for each script that we call)
		/// </summary>
		private static int _logEventId;

		public eLogLevel Level { get; }

		private Action<eLogLevel, string> _listener = (lev, str) => { };

		protected readonly string LogDir;
		private const string FILE_EXT = ".txt";

		protected XmlFileLoggerGeneric(string dir, eLogLevel logLevel, Func<XElement[]> getAdditionalElements)
		{
			LogDir = dir;
			if (!Directory.Exists(LogDir))
			{
				Directory.CreateDirectory(LogDir);
			}
			Level = logLevel;
			this._getAdditionalElements = getAdditionalElements;
		}

		protected XmlFileLoggerGeneric(string dir, eLogLevel logLevel) : this(dir, logLevel, null)
		{
		}

		/// <summary>
		/// Gets all logs
		/// </summary>
		/// <returns></returns>
		public IEnumerable<LogFile> GetIDs()
		{
			// Lists every file in the folder, not only daily logs; the ID is the bare file name.
			return from a in Directory.EnumerateFiles(LogDir)
				let file = new FileInfo(a)
				select new LogFile
				{
					ID = file.Name,
					LastWritten = file.LastWriteTime,
					Size = file.Length
				};
		}

		/// <summary>
		/// Gets reload log file contents.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <returns></returns>
		public string GetContents(string id)
		{
			string file = GetLogFilePath(id);

			if (file == null || !File.Exists(file))
			{
				return null;
			}

			return Files.ReadTextFileEvenIfOpen(file);
		}

		/// <summary>
		/// Deletes the specified id.
		/// </summary>
		/// <param name="id">The id.</param>
		public void Delete(string id)
		{
			string file = GetLogFilePath(id);
			if (file != null)
			{
				File.Delete(file);
			}
		}

		/// <summary>
		/// Gets the path of a log file directly inside the log folder, or null if the id is not a plain file name.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <returns></returns>
		private string GetLogFilePath(string id)
		{
			// Accepts only a plain file name, so ids such as "..\x" or "sub/x" cannot reach
			// outside LogDir.
			if (string.IsNullOrEmpty(id) || id == "." || id == ".." || id != Path.GetFileName(id))
			{
				return null;
			}

			return Path.Combine(LogDir, id);
		}

		public void LogToTestOnly(object sender, string msg)
		{
		}

		/// <summary>
		/// Trace output.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="msg">The MSG.</param>
		public void Trace(object sender, string msg,
			AdditionalInfo additionalInfo = null)
		{
			this.writeLog(eLogLevel.TRACE, sender, msg, null, additionalInfo);
		}

		/// <summary>
		/// Warns the specified sender.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		/// <param name="msg">The MSG.</param>
		public void Warn(object sender, Exception e, string msg,
			AdditionalInfo additionalInfo = null)
		{
			this.writeLog(eLogLevel.WARN, sender, msg, e, additionalInfo);
		}

		/// <summary>
		/// Warns the specified sender.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="msg">The MSG.</param>
		public void Warn(object sender, string msg,
			AdditionalInfo additionalInfo = null)
		{
			this.writeLog(eLogLevel.WARN, sender, msg, null, additionalInfo);
		}

		/// <summary>
		/// Infows the specified sender.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="msg">The MSG.</param>
		public void Info(object sender, string msg,
			AdditionalInfo additionalInfo = null)
		{
			this.writeLog(eLogLevel.INFO, sender, msg, null, additionalInfo);
		}

		/// <summary>
		/// Errors the specified sender.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="excp">The exception.</param>
		/// <param name="msg">The MSG.</param>
		public void Error(object sender, Exception excp, string msg,
			AdditionalInfo additionalInfo = null)
		{
			this.writeLog(eLogLevel.ERROR, sender, msg, excp, additionalInfo);
		}

		private readonly Func<XElement[]> _getAdditionalElements;

		/// <summary>
		/// writes the log.
		/// </summary>
		/// <param name="level">The level.</param>
		/// <param name="sender">The sender.</param>
		/// <param name="msg">The message.</param>
		/// <param name="excp">The exception.</param>
		private void writeLog(eLogLevel level, object sender, string msg, Exception excp, AdditionalInfo additionalInfo)
		{
			// The listener receives every message, before the level filter is applied.
			_listener(level, GetType().Name + ": " + msg);

			//work out if we should log.
			eLogLevel minLevel = Level;
			bool shouldLog = level >= minLevel;

			XElement xml = null;
			// The id is read and incremented under the lock so each entry gets a distinct id. If
			// the lock is not obtained, xml stays null and the entry is not written.
			this.RunLocked(() =>
			{
				xml = XmlLogEntry.GetXmlVersionOfLog(level, sender, msg, excp, _logEventId.ToString(CultureInfo.InvariantCulture), additionalInfo);
				//save our log time  (and reset it for our next file)
				++_logEventId;
			});

			if (null != _getAdditionalElements && null != xml)
			{
				foreach (XElement element in _getAdditionalElements())
				{
					xml.Add(element);
				}
			}

			//if we should log these, we write these out.
			if (shouldLog)
			{
				// One file per day, e.g. "Log_05_03_2024.txt", built from an invariant date
				// format.
				string file = Path.Combine(LogDir,
					"Log_" + DateTime.Now.EXT_ToStringInvariant("dd_MM_yyyy") + FILE_EXT);

				this.RunLocked(() =>
				{
					try
					{
						// might be nulled when tracing at high performance, but we want to avoid exceptions being thrown in Trace to avoid the standard transaction rollback for command execution
						if (null != xml)
						{
							// Write failures are swallowed so that logging never throws to the
							// caller.
							File.AppendAllText(file, xml.ToString() + Environment.NewLine);
						}
					}
					catch (IOException)
					{
					}
					catch (Exception)
					{
					}
				});
			}
		}

		public void SaveLatestErrorMessageAsHtml(string contents)
		{
			string file = Path.Combine(LogDir, "LatestError.html");
			RunLocked(() =>
			{
				File.WriteAllText(file, contents);
			});
		}

		public string GetLatestErrorMessageAsHtml()
		{
			string res = "";
			string file = Path.Combine(LogDir, "LatestError.html");
			RunLocked(() =>
			{
				// Throws when the file does not exist; if the lock times out, an empty string is
				// returned.
				res = File.ReadAllText(file);
			});

			return res;
		}

		public void SetListener(Action<eLogLevel, string> listener)
		{
			_listener = listener;
		}

		protected abstract void RunLocked(Action a);
	}
}
