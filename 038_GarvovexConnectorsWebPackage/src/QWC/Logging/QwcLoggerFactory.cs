/*
 * Builds one base logger from LoggingConfig, and every logger it hands out writes through it.
 * These are a global QwcLogger with id "NA" and per-connector QwcLogger or ApiCallLogger
 * instances. The constructor also points QvxLogger and SdkLogger at that base logger and may start
 * a background thread that logs full garbage collections. ShutdownLoggers closes the shared base
 * logger for all of them.
 */
using System;
using System.Threading;
using APIConnectorEngine.Dalnebex.Connector_Services;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Implementations;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Garvovex.Connectors.SDK.Common.Logging;
using GarvovexView.Qvx.QvxLibrary;
using GarvovexView.Qvx.QvxLibrary.Logging;

namespace Garvovex.Connectors.WebPackage.QWC.Logging
{
	public class QwcLoggerFactory : IQwcLoggerFactory
	{
		private readonly LoggingConfig _loggingConfig;
		private readonly ILogger _baseLogger;
		private readonly QwcLogger _globalLogger;

		public ILogger BaseLogger => _baseLogger;
		public IQwcLogger GlobalLogger => _globalLogger;

		public QwcLoggerFactory(LoggingConfig loggingConfig)
		{
			_loggingConfig = loggingConfig;
			// The base logger uses SdkLoggingLevel, while the QwcLogger wrappers use LoggingLevel,
			// so the two filters can differ.
			var baseLoggerPath = SdkLogHelper.GetLogDirectory(_loggingConfig.ExecutionMode);
			var qwcLogLevel = _loggingConfig.SdkLoggingLevel;
			_baseLogger = WrappedLoggerFactory.CreateLogger(_loggingConfig.PipeName, baseLoggerPath, qwcLogLevel, _loggingConfig.LoggingType);
			_globalLogger = new QwcLogger(_loggingConfig.LoggingLevel, _baseLogger, _loggingConfig.PipeName, "NA", EngineCallContext.UnavailableEngineCallContext);

			// Each static logger is configured before its Debug call, so that message is issued
			// after configuration.
			QvxLogger.Configure(BaseLogger, _loggingConfig.PipeName, logToFile: false);
			QvxLogger.Debug($"Configured {nameof(QvxLogger)} with {BaseLogger.GetType()}.");

			SdkLogger.Configure(BaseLogger, _loggingConfig.PipeName, logToFile: false);
			SdkLogger.Debug($"Configured {nameof(SdkLogger)} with {BaseLogger.GetType()}.");

			// GC logging needs LogGc and also the QWC_LOG_GC environment variable set to exactly
			// "true".
			if (_loggingConfig.LogGc)
			{
				SetupGcLogging();
			}
		}

		public IQwcLogger CreateConnectorLogger(string connectorId, EngineCallContext engineCallContext)
		{
			// Specialized QwcLogger instances allows us to put the right ID on log output for the connector that generated it
			return new QwcLogger(_loggingConfig.LoggingLevel, _baseLogger, _loggingConfig.PipeName, connectorId, engineCallContext);
		}

		public IAPIUsageTracker CreateApiCallLogger(string connectorId, EngineCallContext engineCallContext)
		{
			if (_loggingConfig.LogApiCalls)
			{
				// Specialized ApiCallLogger instances allows us to put the right ID on log output for the connector that generated it
				return new ApiCallLogger(_baseLogger, _loggingConfig.PipeName, connectorId, engineCallContext);
			}
			else
			{
				// With LogApiCalls off, callers still get a non-null tracker.
				return new NullApiUsageTracker();
			}
		}

		public void ShutdownLoggers()
		{
			_baseLogger.Shutdown();
		}

		private void SetupGcLogging()
		{
			try
			{
				// https://msdn.microsoft.com/en-us/library/dn906204(v=vs.110).aspx
				if (Environment.GetEnvironmentVariable("QWC_LOG_GC") == "true")
				{
					// Under any latency mode other than Batch, a warning is logged and no watcher
					// thread starts.
					if (System.Runtime.GCSettings.LatencyMode != System.Runtime.GCLatencyMode.Batch)
					{
						_globalLogger.Warn(this, "Concurrent GC must be disabled to get full GC notifications! See ConcurrentGarbageCollection setting.");
						return;
					}

					// Use the largest values possible and plan to react to any notification
					GC.RegisterForFullGCNotification(10, 10);

					var logger = _globalLogger;

					// As a background thread, this watcher does not keep the process alive.
					var thread = new Thread(() => LogFullGc(logger)) { IsBackground = true };
					thread.Start();
				}
			}
			catch (Exception e)
			{
				// Setup failures become a warning instead of an exception, so construction still
				// completes.
				_globalLogger.Warn(this, $"Could not complete {nameof(SetupGcLogging)} ({e.Message}).");
			}
		}

		/// <summary>
		/// Waits for a full GC to approach and then to complete, logging memory and collection
		/// counts after each success. Any other status ends the loop and the thread, and a 500 ms
		/// pause separates rounds.
		/// </summary>
		private void LogFullGc(IQwcLogger logger)
		{
			logger.Info(this, $"GC logging thread started...");
			while (true)
			{
				var raised = GC.WaitForFullGCApproach();
				if (raised == GCNotificationStatus.Succeeded)
				{
					logger.Info(this, $"GC approach ({GetTotalMemoryInMb()}MB, {GetFullCollectionCount()} full collections).");
				}
				else if (raised == GCNotificationStatus.Canceled)
				{
					logger.Info(this, $"GC approach cancelled.");
					break;
				}
				else
				{
					logger.Info(this, $"GC approach N/A ({raised}).");
					break;
				}

				raised = GC.WaitForFullGCComplete();
				if (raised == GCNotificationStatus.Succeeded)
				{
					logger.Info(this, $"GC complete ({GetTotalMemoryInMb()}MB, {GetFullCollectionCount()} full collections).");
				}
				else if (raised == GCNotificationStatus.Canceled)
				{
					logger.Info(this, $"GC complete cancelled.");
					break;
				}
				else
				{
					logger.Info(this, $"GC complete N/A ({raised}).");
					break;
				}

				Thread.Sleep(500);
			}
		}


		private static float GetTotalMemoryInMb()
		{
			// Example: 52428800 bytes / 1048576 = 50 MB.
			const float mb = 1048576.0f; // 1024 * 1024
			return GC.GetTotalMemory(forceFullCollection: false) / mb;			
		}

		private static int GetFullCollectionCount()
		{
			return GC.CollectionCount(GC.MaxGeneration);
		}
	}
}
