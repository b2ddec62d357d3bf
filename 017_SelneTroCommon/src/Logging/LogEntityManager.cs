/*
 * Hands rolled-over log files of one service to an archiving worker. Files come either from a
 * one-off scan of the service's log folder or one at a time through the static FileRolled event
 * while subscribed. Both routes end in HandleRolledLogfiles, which runs CopyToArchive inside the
 * work scope.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SelneTro.Common.Ioc;
using SelneTro.Communication.Communication;
using SelneTro.IO;
using SelneTro.Logging;
using SelneTro.Logging.Wrappers;
using SelneTro.ExtendedFramework.Extensions;
using IODirectorySearchOption = SelneTro.IO.DirectorySearchOption;


namespace SelneTro.Common.Logging
{
	public class LogEntityManager : ILogEntityManager
	{
		/// <summary>
		/// Matches a UTC timestamp whose hours, minutes and seconds are separated by dots. IsMatch
		/// is unanchored, so the pattern may appear anywhere in the path.
		/// </summary>
		private static readonly Regex _timeStampRegex = new Regex(@"\d{4}-\d{2}-\d{2}T\d{2}\.\d{2}\.\d{2}Z");

		private readonly IDirectorySystem _directorySystem;
		private readonly IWorkScope _workscope;
		private readonly string _logFilesPath;
		private readonly IQSLog _log;

		public LogEntityManager(
			IDirectorySystem directorySystem,
			ISystemFolderInformation systemFolderInformation,
			IWorkScope workscope,
			IQSLogManager logManager,
			SelneTroService service)
		{
			_directorySystem = directorySystem;
			_workscope = workscope;
			_log = logManager.GetLogger(Facility.SystemManagement, GetType());
			_logFilesPath = Path.Combine(systemFolderInformation.GetLogFolder(), service.ToString());
		}

		public void ScanForLogs()
		{
			HandleRolledLogfiles(GetFilesOnDisk(_logFilesPath).ToArray());
		}

		private IEnumerable<string> GetFilesOnDisk(string logFilesPath)
		{
			return _directorySystem.EnumerateFiles(logFilesPath, IODirectorySearchOption.TopDirectoryOnly)
								   .Where(filename => _timeStampRegex.IsMatch(filename));
		}

		/// <summary>
		/// FileRolled is static, so each start must be paired with a stop. Subscribing twice would
		/// archive each rolled file twice.
		/// </summary>
		public void StartLogListener()
		{
			RolledFileEventWrapper.FileRolled += RolledFileEventWrapper_FileRolled;
		}

		public void StopLogListener()
		{
			RolledFileEventWrapper.FileRolled -= RolledFileEventWrapper_FileRolled;
		}

		private void HandleRolledLogfiles(params string[] files)
		{
			try
			{
				_log.Debug(() => string.Format(CultureInfo.InvariantCulture, "Handling rolled log files ({0})", files.AsCommaSeparatedString()));
				_workscope.Work<ILogEntityManagerWorker>(worker => worker.CopyToArchive(files));
			}
			catch (Exception e)
			{
				// Failures are logged with the file list and not rethrown, so they never reach the
				// event raiser or the caller of the scan.
				_log.Error(string.Format(CultureInfo.InvariantCulture, "Error when handling rolled log files ({0})", files.AsCommaSeparatedString()), e);
			}
		}

		private void RolledFileEventWrapper_FileRolled(object sender, RolledFileEventArgs rolledFileEventArgs)
		{
			HandleRolledLogfiles(new[] { rolledFileEventArgs.Filename });
		}
	}
}
