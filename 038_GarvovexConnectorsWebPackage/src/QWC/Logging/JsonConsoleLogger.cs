/*
 * Implements the QVX ILogger on log4net. Each entry becomes a CustomJsonLoggingEvent created
 * against the repository named by REPO_NAME and is passed to the log4net logger behind the Logger
 * property, which asserts that a logger has been set.
 */
using log4net.Appender;
using log4net.Core;
using GarvovexView.Qvx.QvxLibrary;
using GarvovexView.Qvx.QvxLibrary.Logging;
using System;
using System.Collections.Generic;
using ILogger = GarvovexView.Qvx.QvxLibrary.Logging.ILogger;

namespace Garvovex.Connectors.WebPackage.QWC.Logging
{
	internal class JsonConsoleLogger : ILogger
	{
		private static readonly string REPO_NAME = "dotnetcoreconnector";
		private string _logName;
		private log4net.Core.ILogger _logger;

		private log4net.Core.ILogger Logger
		{
			get
			{
				DebugHelper.Assert(_logger != null, "Logger is not configured!");
				return _logger;
			}
		}

		internal void Configure(string logName, LoggingLevel level)
		{
			throw new Exception("JsonConsoleLogger is for dotnet core use only!");
		}

		public void Log(Type type, LoggingLevel level, string message, Exception exception, IDictionary<string, string> additionalInfo = null)
		{
			LoggingEvent le = new CustomJsonLoggingEvent(type, log4net.LogManager.GetRepository(REPO_NAME), MapToLog4netLevel(level), message, exception, additionalInfo);
			Logger.Log(le);
		}

		/// <summary>
		/// The shutdown notice is logged first, while log4net is still running, and only then is
		/// log4net's LogManager.Shutdown called.
		/// </summary>
		public void Shutdown()
		{
			DebugLog(string.Format("About to shutdown logger '{0}'.", _logName));

			log4net.LogManager.Shutdown();
		}

		/// <summary>
		/// The five QVX levels map one to one onto log4net levels. Any other value reports a
		/// DebugHelper failure and falls back to Info.
		/// </summary>
		private static log4net.Core.Level MapToLog4netLevel(LoggingLevel level)
		{
			switch (level)
			{
				case LoggingLevel.Debug:
					return log4net.Core.Level.Debug;
				case LoggingLevel.Info:
					return log4net.Core.Level.Info;
				case LoggingLevel.Warn:
					return log4net.Core.Level.Warn;
				case LoggingLevel.Error:
					return log4net.Core.Level.Error;
				case LoggingLevel.Fatal:
					return log4net.Core.Level.Fatal;
				default:
					DebugHelper.Fail(string.Format("Unexpected LoggingLevel '{0}', using Info.", level));
					return log4net.Core.Level.Info;
			}
		}

		/// <summary>
		/// Debug entries that the logger writes about itself are tagged with Source=Logging.
		/// </summary>
		private void DebugLog(string message)
		{
			var additionalInfo = new Dictionary<string, string>();
			additionalInfo.Add("Source", "Logging");
			Log(typeof(JsonConsoleLogger), LoggingLevel.Debug, message, null, additionalInfo);
		}
	}
}
