/*
 * Serializes the inherited usage tracker's file work on a mutex named from a fixed prefix plus a
 * hash of the folder, so trackers built for the same folder share one name. RunLocked waits for
 * that mutex, runs the action and releases it in the finally block.
 */
using System;
using System.Threading;
using APIConnectorInterfaces;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorEngine.Dalnebex.Connector_Services
{
	public class FileBasedAPIUsageTrackerWithMutex : FileBasedAPIUsageTrackerGeneric
	{
		public FileBasedAPIUsageTrackerWithMutex(string folder, string providerName, IQwcLogger logger, string[] additionalInfoForAllLogEntries)
			: base(folder, providerName, logger, additionalInfoForAllLogEntries)
		{
			_mutex = Util.GetGloballyAccessibleMutex("FileBasedAPIUsageTrackerWithMutex_" + Security.Hash(folder));
		}

		public FileBasedAPIUsageTrackerWithMutex(string folder, string providerName, IQwcLogger logger)
			: this(folder, providerName, logger, null)
		{
		}

		private readonly Mutex _mutex;
		protected override void RunLocked(Action action)
		{
			bool haveMutex = false;
			try
			{
				try
				{
					// Waits at most five seconds; on timeout the action never runs and the caller
					// gets a TimeoutException.
					haveMutex = _mutex.WaitOne(5000, false);
					if (!haveMutex)
						throw new TimeoutException("TimeoutException in FileBasedAPIUsageTrackerWithMutex waiting for exclusive access for LogDir=" + LogDir + ", ProviderName=" + ProviderName);
				}
				catch (AbandonedMutexException e)
				{
					Logger.Warn(this, e, "AbandonedMutexException in FileBasedAPIUsageTrackerWithMutex for LogDir=" + LogDir + ", ProviderName=" + ProviderName);
					// A thread that receives an abandoned mutex owns it, so it is marked as held
					// and released after the action.
					haveMutex = true;
				}
				action();
			}
			finally
			{
				if (haveMutex)
				{
					_mutex.ReleaseMutex();
				}
			}
		}
	}
}
