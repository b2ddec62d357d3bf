/*
 * Gives the file cache exclusive access for its writes and deletes by wrapping each RunLocked
 * action in a mutex named from a fixed prefix plus a hash of the cache folder, so caches on the
 * same folder contend for one name. A wait longer than five seconds throws a TimeoutException
 * without running the action.
 */
using System;
using System.Threading;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using static APIConnectorInterfaces.Helpers;

namespace APIConnectorEngine.Dalnebex.Connector_Services
{
	public class FileBasedCacheWithMutex : FileBasedCacheGeneric
	{
		public FileBasedCacheWithMutex(string cacheFolder, IQwcLogger logger)
			: this(cacheFolder, FileBasedCacheGeneric.EncryptedFileExtension, logger)
		{
		}
		public FileBasedCacheWithMutex(string cacheFolder, string fileExtension, IQwcLogger logger)
			: base(cacheFolder, fileExtension, logger)
		{
			_mutex = Util.GetGloballyAccessibleMutex("FileBasedCacheWithMutex_" + Security.Hash(cacheFolder));
		}

		private readonly Mutex _mutex;
		protected override void RunLocked(Action action)
		{
			bool haveMutex = false;
			try
			{
				try
				{
					haveMutex = _mutex.WaitOne(5000, false);
					if (!haveMutex)
						throw new TimeoutException("Timeout waiting for exclusive access in FileBasedCacheWithMutex for cacheFolder=" + CacheFolder);
				}
				catch (AbandonedMutexException e)
				{
					Logger.Warn(this, e, "AbandonedMutexException in FileBasedCacheWithMutex for cacheFolder=" + CacheFolder);
					// The abandoned mutex is now owned by this thread, so it still has to be
					// released.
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
